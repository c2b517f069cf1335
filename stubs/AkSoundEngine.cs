// Stand-in for Wwise's AkSoundEngine: keeps what would go to the sound engine, in place of sound.
using System.Collections.Generic;

public static class AkSoundEngine
{
    public static readonly Dictionary<string, float> rtpcValues = new Dictionary<string, float>();
    public static readonly List<string> postedEvents = new List<string>();

    public static void SetRTPCValue(string name, float value) => rtpcValues[name] = value;

    public static void PostEvent(string eventName, UnityEngine.GameObject gameObject) => postedEvents.Add(eventName);
}
