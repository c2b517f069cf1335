using System.IO;
using System.Reflection;
using BelmeNo;
using BepInEx.Bootstrap;
using RiskOfOptions;
using RoR2;
using UnityEngine;
using Xunit;

public class BelmeNoTests
{
    private static float Volume => AkSoundEngine.rtpcValues["BelmeNoVoiceVolume"];

    /// <summary>Starts the plugin as in a new game session, as the example does, and finishes loading.</summary>
    private static void Start(bool riskOfOptions = true)
    {
        // These are static and would otherwise carry over from an earlier test in the same
        // process.
        typeof(Options).GetField("_rooEnabled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Chainloader.PluginInfos.Clear();
        ModSettingsManager.options.Clear();
        Game.Load(riskOfOptions);
        RoR2Application.onLoadFinished();
    }

    [Fact]
    public void VolumeIsPushedOnLoadFromTheConfigFileAndOnChange()
    {
        Start(false);
        // The RTPC is 50 times the setting: the default gives 50, 0.5 gives 25 and the file's 0.25
        // gives 12.5.
        Assert.Equal(50f, Volume);
        Options.cynelioVoiceVolume.Value = 0.5f;
        Assert.Equal(25f, Volume);
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/com.belmeno.skin.cfg", "[Sound]\nBelmeNo Voice Volume = 0.25\n");
        Start(false);
        // The file can be deleted at once because it is read only when the plugin's config is
        // opened in Start.
        File.Delete("BepInEx/config/com.belmeno.skin.cfg");
        Assert.Equal(12.5f, Volume);
    }

    [Fact]
    public void SliderIsRegisteredOnlyWithRiskOfOptions()
    {
        Start(false);
        Assert.Empty(ModSettingsManager.options);
        Start();
        var slider = Assert.Single(ModSettingsManager.options);
        Assert.Equal((0f, 2f, 0.01f), (slider.config.min, slider.config.max, slider.config.increment));
        Assert.Equal("Config options relating to the BelmeNo skin mod.", ModSettingsManager.description);
        Assert.NotNull(ModSettingsManager.icon);
        slider.SetValue(1.5f);
        Assert.Equal(75f, Volume);
        // 3 is clamped to the max of 2, which is 200 steps of 0.01, giving 100.
        slider.SetValue(3f);
        Assert.Equal(100f, Volume);
    }

    [Fact]
    public void EventsPostTheirOwnLinesWithoutRepeatsAndGroupsStayQuiet()
    {
        Start();
        GameObject body = Game.StartBody(false);
        Time.time += 100f;
        Assert.StartsWith("Play_BelmeNo_Death_", Game.Raise("Death", body));
        for (string line, last = null; Time.time < 200f; last = line)
        {
            Time.time += 5f;
            Assert.StartsWith("Play_BelmeNo_Leave_Pod_", line = Game.Raise("LeavePod", body));
            Assert.NotEqual(last, line);
        }
        // The teleporter's lines share a group: 1.9 to 2.2 s, then 5 to 10 s of waiting.
        Assert.StartsWith("Play_BelmeNo_TP_Start_", Game.Raise("TeleporterStart", body));
        Time.time += 6f;
        // Six seconds after TP_Start the group is still quiet, because 1.9 to 2.2 s of line plus 5
        // to 10 s of waiting ends between 6.9 and 12.2 s. Thirteen seconds is past that.
        Assert.Null(Game.Raise("TeleporterEnd", body));
        Time.time += 7f;
        Assert.StartsWith("Play_BelmeNo_TP_End_", Game.Raise("TeleporterEnd", body));
        // A null body, or one without a VoiceController, must post nothing.
        Assert.Null(Game.Raise("DefeatBossGroup", null));
        Assert.Null(Game.Raise("DefeatBossGroup", new GameObject("NoVoiceController")));
        string heard = "";
        // Many tries, 10 s apart, let a line picked at random or by chance turn up at least once.
        for (; Time.time < 2000f; Time.time += 10f) heard += Game.Raise("UseSecondary", body);
        Assert.Contains("Play_BelmeNo_Secondary_3", heard);
    }

    [Fact]
    public void UpperArmsAreChangedInARunAndLeftAloneOnCharacterSelect()
    {
        Start();
        foreach (bool inCSS in new[] { false, true })
            foreach (var (side, z) in new[] { ("L", 0.15f), ("R", -0.15f) })
            {
                Transform arm = Game.StartBody(inCSS).transform.Find(string.Format(Game.UpperArm, side));
                // Outside character select, the arms take scale 0.764 and move +0.15 on L and
                // -0.15 on R along z; in it they keep their defaults.
                Assert.Equal(inCSS ? Vector3.one : Vector3.one * 0.764f, arm.localScale);
                Assert.Equal(new Vector3(0f, 0f, inCSS ? 0f : z), arm.localPosition);
            }
    }
}
