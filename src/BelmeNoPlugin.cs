/*
 * On Awake the plugin stores its config and the skin's asset bundle in static fields and sets up
 * the options. It then creates the voice groups before passing a new SkinDef to MwSkinEvents.Init.
 */
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using RoR2;
using UnityEngine;

namespace BelmeNo
{
    [BepInPlugin("com.belmeno.skin", "BelmeNo", "1.0.0")]
    public class BelmeNoPlugin : BaseUnityPlugin
    {
        public static ConfigFile config;
        public static AssetBundle assetBundle;

        private void Awake()
        {
            config = Config;
            // The skin's bundle ships in the folder beside the plugin.
            assetBundle = AssetBundle.LoadFromFile(Path.Combine(Path.GetDirectoryName(typeof(BelmeNoPlugin).Assembly.Location), "belmeno"));
            Options.Init();
            SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();
            MwSkinEvents.CreateVoiceGroups();
            MwSkinEvents.Init(skin);
        }
    }
}
