// The host's part, done here as MelonLoader and the game would: it loads the mod, spawns the
// player and runs one frame per line of standard input.
using Il2CppTheForest.Utils;
using MelonLoader;
using System;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Each pair names one axe copy and its child path under the player. SpawnPlayer builds the
    /// objects along these paths and Frame looks them up again with the same strings, so the two
    /// always agree.
    /// </summary>
    public static (string Name, string Path)[] Axes =
    {
        ("held", "PlayerAnimator/Root/Hips/Spine/Spine1/Spine2/RightShoulder/RightArm/RightForeArm/RightForeArmTwistNew1/RightForeArmTwistNew2/RightForeArmTwistNew3/RightHand/RightHandWeapon/rightHandHeld/NEWITEMS/TacticalAxeHeld/TacticalAxe(Clone)"),
        ("inventory", "InventorySystem/LayoutGroups/TacticalAxeLayoutGroup/WobbleTransform/TacticalAxeLayoutItem/TacticalAxe(Clone)"),
    };

    public static MelonMod Load()
    {
        // The mod type is found through the assembly's MelonInfo attribute. It is created with its
        // parameterless constructor and initialised once, before any frame runs.
        Assembly assembly = Assembly.Load("PlaneAxeMod");
        MelonMod mod = (MelonMod)Activator.CreateInstance(assembly.GetCustomAttribute<MelonInfoAttribute>().SystemType);
        mod.OnInitializeMelon();
        return mod;
    }

    static void SpawnPlayer()
    {
        GameObject player = new GameObject("LocalPlayer");
        LocalPlayer._instance = player.AddComponent<LocalPlayer>();
        foreach ((_, string path) in Axes)
        {
            Transform parent = player.transform;
            // Each path segment becomes a new object parented to the one before it. Only the last
            // object gets the mesh components, whose mesh and material start null until the mod
            // fills them in.
            foreach (string part in path.Split('/'))
            {
                GameObject child = new GameObject(part);
                child.transform.SetParent(parent);
                parent = child.transform;
            }
            parent.gameObject.AddComponent<MeshFilter>();
            parent.gameObject.AddComponent<MeshRenderer>();
        }
    }

    public static void Frame(MelonMod mod, string line)
    {
        // Keys are cleared at the start of every frame, so AltGr counts only in the frame whose
        // line names it.
        Input.keysDown.Clear();
        // Contains matches substrings, so one line can hold several words; "player altgr" spawns
        // the player and presses AltGr in the same frame.
        if (line.Contains("player"))
            SpawnPlayer();
        if (line.Contains("inventory"))
            LocalPlayer.IsInInventory = !LocalPlayer.IsInInventory;
        if (line.Contains("altgr"))
            Input.keysDown.Add(KeyCode.AltGr);
        try
        {
            mod.OnUpdate();
        }
        catch (Exception e)
        {
            // The exception is printed and not rethrown, so the axe report still runs and later
            // lines are still read.
            Console.WriteLine(e);
        }
        if (LocalPlayer._instance == null)
            return;
        foreach ((string name, string path) in Axes)
        {
            GameObject shown = LocalPlayer._instance.gameObject.transform.Find(path).gameObject;
            MeshRenderer renderer = shown.GetComponent<MeshRenderer>();
            // The null-conditional operators print empty text for an unset mesh or material, for
            // example "held axe: mesh , material , enabled False".
            Console.WriteLine(name + " axe: mesh " + shown.GetComponent<MeshFilter>().mesh?.name + ", material " + renderer.material?.name + ", enabled " + renderer.enabled);
        }
    }

    static void Main()
    {
        MelonMod mod = Load();
        string line;
        // ReadLine gives null at the end of input, which ends the run.
        while ((line = Console.ReadLine()) != null)
            Frame(mod, line);
    }
}
