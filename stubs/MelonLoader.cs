// Stand-in for MelonLoader: the attributes that name a mod, the mod's base class and the logger.
using System;

namespace MelonLoader
{
    public class MelonInfoAttribute : Attribute
    {
        public Type SystemType;

        public MelonInfoAttribute(Type type, string name, string version, string author, string downloadLink)
        {
            // Only the type is kept here; the real attribute also stores the name, version, author
            // and download link.
            SystemType = type;
        }
    }

    public class MelonGameAttribute : Attribute
    {
        public MelonGameAttribute(string developer, string name)
        {
        }
    }

    public abstract class MelonMod
    {
        public MelonLogger.Instance LoggerInstance = new MelonLogger.Instance();

        public virtual void OnInitializeMelon()
        {
        }

        public virtual void OnUpdate()
        {
        }
    }

    public static class MelonLogger
    {
        public static void Msg(string text)
        {
            Console.WriteLine(text);
        }

        public class Instance
        {
            public void Msg(string text)
            {
                MelonLogger.Msg(text);
            }
        }
    }
}
