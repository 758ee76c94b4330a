// Stand-in for the game's local player: only the two statics the mod reads, set by the host.
using UnityEngine;

namespace Il2CppTheForest.Utils
{
    public class LocalPlayer : MonoBehaviour
    {
        public static LocalPlayer _instance;
        public static bool IsInInventory;
    }
}
