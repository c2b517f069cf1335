// BepInEx's and the game's part: loads the plugin, finishes loading, moves the slider, starts a False Son
// body wearing the skin and raises each of the skin's events for it.
using System;
using System.Linq;
using BelmeNo;
using BepInEx.Bootstrap;
using MwSkinAdditions;
using RiskOfOptions;
using RoR2;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// {0} takes the side, L or R; StartBody builds this chain of bones from it, and the tests look
    /// each upper arm up by it.
    /// </summary>
    public const string UpperArm = "FSArmature/Root/Hips/Spine1/Spine2/Spine3/SpineEnd/{0}_Clav/{0}_Upperarm";

    public static void Main(string[] args)
    {
        Load(!args.Contains("--no-riskofoptions"));
        // This is invoked directly, so Load must have left a handler on it; a null delegate would
        // throw NullReferenceException.
        RoR2Application.onLoadFinished();
        Console.WriteLine($"loaded: RTPC {AkSoundEngine.rtpcValues["BelmeNoVoiceVolume"]}");
        foreach (var slider in ModSettingsManager.options)
        {
            // With min 0, max 2 and step 0.01, 1.5 rounds to 150 steps and stays 1.5, and the
            // tests expect the RTPC to read 75 then.
            slider.SetValue(1.5f);
            Console.WriteLine($"slider {slider.config.min}..{slider.config.max} by {slider.config.increment}, \"{ModSettingsManager.description}\", icon {ModSettingsManager.icon?.name}, moved to 1.5: RTPC {AkSoundEngine.rtpcValues["BelmeNoVoiceVolume"]}");
        }
        GameObject body = StartBody(false);
        foreach (string side in new[] { "L", "R" })
        {
            Transform arm = body.transform.Find(string.Format(UpperArm, side));
            Console.WriteLine($"{side}_Upperarm scale {arm.localScale} position {arm.localPosition}");
        }
        foreach (var skinEvent in typeof(EventSub).GetEvents())
        {
            // Each event waits 30 s because a VoiceController keeps a group quiet for its line's
            // length plus a random wait, and an event raised inside that time prints quiet.
            Time.time += 30f;
            Console.WriteLine($"{Time.time}s {skinEvent.Name}: {Raise(skinEvent.Name, body) ?? "quiet"}");
        }
    }

    public static void Load(bool riskOfOptions)
    {
        if (riskOfOptions) Chainloader.PluginInfos["com.rune580.riskofoptions"] = null;
        new GameObject("BelmeNo").AddComponent<BelmeNoPlugin>();
    }

    public static GameObject StartBody(bool inCSS)
    {
        var body = new GameObject("FalseSonBody");
        foreach (string side in new[] { "L", "R" })
        {
            Transform parent = body.transform;
            foreach (string name in string.Format(UpperArm, side).Split('/'))
            {
                Transform bone = parent.Find(name);
                // Both sides share the bones up to SpineEnd, so the second pass finds those and
                // adds only its own Clav and Upperarm.
                if (bone == null) (bone = new GameObject(name).transform).SetParent(parent);
                parent = bone;
            }
        }
        EventSub.registered.Last().StartBody(body, inCSS);
        return body;
    }

    /// <summary>The line posted, or null when the body stayed quiet.</summary>
    public static string Raise(string eventName, GameObject body)
    {
        int posted = AkSoundEngine.postedEvents.Count;
        // TakeDamage and GetItem take a second argument, a DamageReport or ItemIndex.None, and the
        // object cast gives both branches one type. Null makes Raise pass only the body.
        EventSub.registered.Last().Raise(eventName, body, eventName == "TakeDamage" ? new DamageReport() : eventName == "GetItem" ? (object)ItemIndex.None : null);
        return AkSoundEngine.postedEvents.Count > posted ? AkSoundEngine.postedEvents.Last() : null;
    }
}
