// Small working replacement for the MwSkinAdditions mod: voice lines by group, skin events and bone tweaks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RoR2;
using UnityEngine;

namespace MwSkinAdditions
{
    public class VoiceInfo
    {
        public string soundString;
        public float approxDuration;
        public VoiceInfo(string soundString, float approxDuration) { this.soundString = soundString; this.approxDuration = approxDuration; }
    }

    public class VoiceArray
    {
        public VoiceInfo[] voices;
        public VoiceArray(VoiceInfo[] voices) { this.voices = voices; }
    }

    /// <summary>After a line from any of its arrays, quiet for the line's length plus minWait to maxWait.</summary>
    public class VoiceGroup
    {
        public VoiceArray[] voiceArrays;
        public float minWait, maxWait;
        public VoiceGroup(VoiceArray[] voiceArrays, float minWait, float maxWait) { this.voiceArrays = voiceArrays; this.minWait = minWait; this.maxWait = maxWait; }
    }

    public class BoneTransformation
    {
        public string armaturePath;
        public Vector3 scale, offset;
        public BoneTransformation(string armaturePath, Vector3 scale, Vector3 offset) { this.armaturePath = armaturePath; this.scale = scale; this.offset = offset; }
    }

    public class EventSubOptions
    {
        public BoneTransformation[] boneTransformations;
        public VoiceGroup[] voiceGroups;
        public bool transformInCSS;
    }

    public class EventSub
    {
        /// <summary>Each EventSub whose Init has run, for the game's part.</summary>
        public static List<EventSub> registered = new List<EventSub>();
        private EventSubOptions options;

        public event Action<GameObject, DamageReport> TakeDamage;
        public event Action<GameObject, ItemIndex> GetItem;
        public event Action<GameObject> Death, DefeatBossGroup, TeleporterStart, TeleporterEnd, LeavePod, UseUtility, LevelUp, BearDamageBlock, UsePrimary, UseSpecial, UseSecondary, ShrineSuccess;

        public EventSub(SkinDef skinDef, EventSubOptions options) { this.options = options; }

        public void Init() => registered.Add(this);

        /// <summary>The game's part starts a body wearing the skin.</summary>
        public void StartBody(GameObject body, bool inCSS)
        {
            body.AddComponent<VoiceController>().voiceGroups = options.voiceGroups;
            if (inCSS && !options.transformInCSS) return;
            foreach (BoneTransformation bone in options.boneTransformations)
            {
                Transform transform = body.transform.Find(bone.armaturePath);
                if (transform == null) continue;
                transform.localScale = bone.scale;
                transform.localPosition += bone.offset;
            }
        }

        /// <summary>The game's part raises an event by name, with its report or item where it has one.</summary>
        public void Raise(string eventName, GameObject body, object argument = null) =>
            ((Delegate)typeof(EventSub).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this))
                ?.DynamicInvoke(argument == null ? new object[] { body } : new[] { body, argument });
    }

    /// <summary>Keeps a body's quiet time per group and last line per array.</summary>
    public class VoiceController : MonoBehaviour
    {
        private static System.Random random = new System.Random();
        public VoiceGroup[] voiceGroups;
        private Dictionary<VoiceGroup, float> quietUntil = new Dictionary<VoiceGroup, float>();
        private Dictionary<VoiceArray, int> lastLine = new Dictionary<VoiceArray, int>();

        public void TryPlayRandomUniqueSoundServer(VoiceArray array, GameObject body, float chance = 1f) => TryPlay(array, body, chance, true);

        public void TryPlayRandomSoundServer(VoiceArray array, GameObject body, float chance) => TryPlay(array, body, chance, false);

        private void TryPlay(VoiceArray array, GameObject body, float chance, bool unique)
        {
            VoiceGroup group = voiceGroups.First(g => g.voiceArrays.Contains(array));
            if (quietUntil.TryGetValue(group, out float until) && Time.time < until || random.NextDouble() >= chance) return;
            int count = array.voices.Length, line = random.Next(count);
            if (unique && count > 1 && lastLine.TryGetValue(array, out int last)) line = (last + 1 + random.Next(count - 1)) % count;
            lastLine[array] = line;
            quietUntil[group] = Time.time + array.voices[line].approxDuration + group.minWait + (float)random.NextDouble() * (group.maxWait - group.minWait);
            AkSoundEngine.PostEvent(array.voices[line].soundString, body);
        }
    }
}
