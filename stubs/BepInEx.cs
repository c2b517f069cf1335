// Stand-in for BepInEx, the host that loads the plugin: only what the plugin calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BepInEx.Configuration;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public ConfigFile Config { get; }
        protected BaseUnityPlugin() => Config = new ConfigFile(Path.Combine("BepInEx", "config", ((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).GUID + ".cfg"));
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        public static Dictionary<string, object> PluginInfos = new Dictionary<string, object>();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private string[] lines;
        /// <summary>
        /// This stub only reads the file; BepInEx also writes bound entries back and creates the
        /// file when it is missing.
        /// </summary>
        public ConfigFile(string path) { lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }

        /// <summary>The value set as "key = value" under [section] in the file, else the default.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string current = null;
            foreach (string line in lines)
            {
                string[] pair = line.Split('=');
                if (line.StartsWith("[")) current = line.Trim().Trim('[', ']');
                else if (current == section && pair.Length == 2 && pair[0].Trim() == key)
                    defaultValue = (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
            return new ConfigEntry<T> { value = defaultValue };
        }
    }

    public class ConfigEntry<T>
    {
        internal T value;
        public event EventHandler SettingChanged;
        public T Value
        {
            get => value;
            // SettingChanged fires on every set, even with an equal value, while BepInEx fires it
            // only on a change.
            set { this.value = value; SettingChanged?.Invoke(this, EventArgs.Empty); }
        }
    }
}
