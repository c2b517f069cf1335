// Stand-in for the game's RoR2 types that the plugin names.
using System;

namespace RoR2
{
    public class SkinDef : UnityEngine.ScriptableObject { }

    public class DamageReport { }

    public enum ItemIndex { None = -1 }

    public static class RoR2Application
    {
        /// <summary>Raised by the game once it has loaded.</summary>
        public static Action onLoadFinished;
    }
}
