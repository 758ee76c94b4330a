// Stand-in for Il2CppInterop: no real IL2CPP, managed types stand for the game's own.
using System;

namespace Il2CppInterop.Runtime
{
    public static class Il2CppType
    {
        public static Type Of<T>()
        {
            return typeof(T);
        }
    }
}

namespace Il2CppInterop.Runtime.InteropTypes
{
    public class Il2CppObjectBase
    {
        public T Cast<T>() where T : Il2CppObjectBase
        {
            return (T)this;
        }
    }
}
