/*
 * Replaces the game's tactical axe with a plane axe model, both in the hand and in the inventory
 * view. At startup it loads an asset bundle. Each frame, once the local player exists, OnUpdate
 * has AssetLoader load the assets and toggles the color on AltGr. It then passes the current mesh
 * and material through AssignAssets to FindAndSwapAxe, which applies them to whichever axe object
 * the inventory state shows. Static fields keep the found axe objects between frames.
 */
using Il2CppInterop.Runtime;
using Il2CppTheForest.Utils;
using MelonLoader;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace PlaneAxeMod
{
    public class PlaneAxeClass : MelonMod
    {
        /// <summary>
        /// Each swap branch clears the other cached object, so that object is looked up again when
        /// the inventory state changes.
        /// </summary>
        public static GameObject TacAxeHeld = null; //tactical axe in hand
        public static GameObject TacAxeInventory = null; //tacticl axe in inventory
        public AssetLoader loader = new AssetLoader();
        GameObject planeaxePrefab; //this is the planeaxe prefab
        Mesh planeaxeMesh; //this is the planeaxe mesh
        public static Material planeaxeMaterial; //this is the planeaxe material (current axe material)
        public static bool axeIsBlack = false;
        public static AssetBundle loadedBundle;
        
        public override void OnInitializeMelon()
        {
            LoggerInstance.Msg("Mod Loaded");
            LoggerInstance.Msg("press AltGr to toggle between orange and modern color schemes");
            LoggerInstance.Msg("IGNORE ANY ERRORS YOU GET DURING INVENTORY OPENING AND CLOSING AND LOADING");
            LoggerInstance.Msg("THESE DO NOT AFFECT THE MOD IN ANY WAY AND ARE JUST A SIDE PRODUCT OF THE TACTICAL GAME OBJECT NOT BEING ENABLED");
            // The bundle path is relative to the mod DLL's own folder: that folder plus
            // "PlaneAxeMod/modbundle".
            string fileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            try
            {
                // If the load fails, loadedBundle stays null and OnUpdate leaves the axes alone.
                loadedBundle = AssetBundle.LoadFromFile(Path.Combine(fileLocation, "PlaneAxeMod/modbundle"));
            }
            catch (Exception)
            {
                LoggerInstance.Msg("Asset Bundle Failed to Load");
            }
            
        }

        public void FindAndSwapAxe()
        {
            GameObject player = GameObject.Find("LocalPlayer");


            // The "?." leaves the cache null if the path is missing, so the lookup is retried on
            // the next frame.
            if (TacAxeHeld == null && !Il2CppTheForest.Utils.LocalPlayer.IsInInventory)
               TacAxeHeld = player.transform.Find("PlayerAnimator/Root/Hips/Spine/Spine1/Spine2/RightShoulder/RightArm/RightForeArm/RightForeArmTwistNew1/RightForeArmTwistNew2/RightForeArmTwistNew3/RightHand/RightHandWeapon/" +
                                    "rightHandHeld/NEWITEMS/TacticalAxeHeld/TacticalAxe(Clone)")?.gameObject;
            if (TacAxeInventory == null && Il2CppTheForest.Utils.LocalPlayer.IsInInventory)
               TacAxeInventory = player.transform.Find("InventorySystem/LayoutGroups/TacticalAxeLayoutGroup/WobbleTransform/TacticalAxeLayoutItem/TacticalAxe(Clone)")?.gameObject;

            // The mesh, material and renderer are set again on every frame, so a color toggle
            // shows up right away.
            if(!Il2CppTheForest.Utils.LocalPlayer.IsInInventory && TacAxeHeld != null)
            {
                MeshRenderer holder = TacAxeHeld.GetComponent<MeshRenderer>();
                holder.enabled = true;

                TacAxeHeld.GetComponent<MeshFilter>().mesh = planeaxeMesh;
                holder.material = planeaxeMaterial;
                TacAxeInventory = null;
            }

            // This mirrors the held branch for the inventory copy of the axe.
            if(Il2CppTheForest.Utils.LocalPlayer.IsInInventory && TacAxeInventory != null)
            {
                MeshRenderer holder = TacAxeInventory.GetComponent<MeshRenderer>();
                holder.enabled = true;

                TacAxeInventory.GetComponent<MeshFilter>().mesh = planeaxeMesh;
                holder.material = planeaxeMaterial;
                TacAxeHeld = null;
            }

        }

        /// <summary>
        /// Once planeaxePrefab is set here, OnUpdate stops asking the loader to load, and AltGr
        /// toggling becomes allowed.
        /// </summary>
        public void AssignAssets(AssetLoader loader)
        {
            planeaxePrefab = loader.prefab;
            planeaxeMesh = loader.mesh;
            planeaxeMaterial = loader.mat;

            FindAndSwapAxe();
        }


        public override void OnUpdate()
        {
            // The swap runs only when there is a local player and the bundle has loaded.
            if(LocalPlayer._instance != null && loadedBundle != null)
            {
                if(planeaxePrefab == null)
                {

                    loader.GetAxePrefab();
                }
                if (Input.GetKeyDown(KeyCode.AltGr) && planeaxePrefab != null)
                {
                    // The new material is picked up in this same frame by the AssignAssets call
                    // below.
                    axeIsBlack = !axeIsBlack;
                    MelonLogger.Msg("Is Axe Black" + axeIsBlack.ToString());
                    loader.UpdateAxeColor();
                }
                AssignAssets(loader);
            }
        }
    }
}
