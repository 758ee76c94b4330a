/*
 * Loads the replacement axe model and two materials from the mod's asset bundle, then picks which
 * material is current from a color flag that the mod class owns. The mod class calls GetAxePrefab
 * each frame until the model exists, and calls UpdateAxeColor after it flips the flag.
 */
using Il2CppInterop.Runtime;
using Il2CppTheForest.Utils;
using MelonLoader;
using System.Linq;
using UnityEngine;

namespace PlaneAxeMod
{
    public class AssetLoader
    {
        public GameObject prefab;
        public Material mat;
        public Mesh mesh;
        public Material black;
        public Material original;

        public void GetAxePrefab()
        {
            // Once prefab is set, later calls do nothing, so the bundle is read only once.
            if (prefab == null)
                LoadPlaneAxe(PlaneAxeClass.loadedBundle);
        }

        public void LoadPlaneAxe(AssetBundle _Bundle)
        {
            prefab = _Bundle.LoadAsset("Assets/Prefabs/planeAxe.prefab", Il2CppType.Of<GameObject>()).Cast<GameObject>();
            mesh = prefab.GetComponent<MeshFilter>().mesh;
            // Both bundle materials are given this game shader.
            Shader shader = Shader.Find("Sons/Weapons/Lit BloodReveal Small Drops");
            MelonLogger.Msg("Plane Axe Prefab Loaded");
            original = _Bundle.LoadAsset("Assets/Materials/DefaultMat.mat", Il2CppType.Of<Material>()).Cast<Material>();
            original.shader = shader;
            // The orange material is current until the first color toggle.
            mat = original;
            MelonLogger.Msg("Shader Applied to Orange Material");
            black = _Bundle.LoadAsset("Assets/Materials/BlackMat.mat", Il2CppType.Of<Material>()).Cast<Material>();
            black.shader = shader;
            MelonLogger.Msg("Shader Applied to Black Material");
        }

        public void UpdateAxeColor()
        {
            // The caller flips axeIsBlack before calling this, so mat follows the new value.
            if (PlaneAxeClass.axeIsBlack)
                mat = black;
            else
                mat = original;
        }
    }
}
