// Small working replacement for the RiskOfOptions mod: keeps what its settings screen shows, and moves a slider.
using System;
using System.Collections.Generic;
using BepInEx.Configuration;
using RiskOfOptions.OptionConfigs;
using RiskOfOptions.Options;
using UnityEngine;

namespace RiskOfOptions.OptionConfigs
{
    public class StepSliderConfig { public float min, max, increment; }
}

namespace RiskOfOptions.Options
{
    public class StepSliderOption
    {
        public ConfigEntry<float> entry;
        public StepSliderConfig config;
        public StepSliderOption(ConfigEntry<float> entry, StepSliderConfig config) { this.entry = entry; this.config = config; }

        /// <summary>The settings screen moves the slider: kept within min..max and snapped to a step from min.</summary>
        public void SetValue(float value)
        {
            double steps = Math.Round((Math.Min(Math.Max(value, config.min), config.max) - config.min) / config.increment);
            entry.Value = (float)(config.min + steps * config.increment);
        }
    }
}

namespace RiskOfOptions
{
    public static class ModSettingsManager
    {
        public static readonly List<StepSliderOption> options = new List<StepSliderOption>();
        public static string description;
        public static Sprite icon;

        public static void AddOption(StepSliderOption option) => options.Add(option);

        public static void SetModDescription(string description) => ModSettingsManager.description = description;

        public static void SetModIcon(Sprite icon) => ModSettingsManager.icon = icon;
    }
}
