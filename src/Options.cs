/*
 * Binds the voice volume setting and pushes it to the sound engine as an RTPC, both when it
 * changes and once loading finishes. A slider for it is registered only when the RiskOfOptions
 * plugin is present.
 */
using BepInEx.Bootstrap;
using System;
using RiskOfOptions;
using RiskOfOptions.Options;
using RiskOfOptions.OptionConfigs;
using BepInEx.Configuration;
using UnityEngine;

namespace BelmeNo
{
    public class Options
    {
		public static bool rooEnabled
		{
			get
			{
				// Looked up once, then cached in _rooEnabled.
				if (_rooEnabled == null)
				{
					_rooEnabled = Chainloader.PluginInfos.ContainsKey("com.rune580.riskofoptions");
				}
				return _rooEnabled.Value;
			}
		}
		private static bool? _rooEnabled;
		public static ConfigEntry<float> cynelioVoiceVolume { get; set; }
		private static void CynelioVoiceVolumeSettingChanged()
		{
			// Maps the 0 to 2 slider range to 0 to 100; the default of 1 becomes 50.
			AkSoundEngine.SetRTPCValue("BelmeNoVoiceVolume", cynelioVoiceVolume.Value * 50f);
		}

		public static void Init()
		{
			cynelioVoiceVolume = BelmeNoPlugin.config.Bind("Sound", "BelmeNo Voice Volume", 1f, "How loud Cynelio's voice is relative to other sound effects.");
			cynelioVoiceVolume.SettingChanged += delegate (object obj, EventArgs args)
			{
				CynelioVoiceVolumeSettingChanged();
			};
			if (rooEnabled)
			{
				RoOInit();
			}
		}

		/// <summary>
		/// SettingChanged fires only on a change, so this applies the saved value at startup.
		/// </summary>
		public static void OnLoadFinished()
		{
			CynelioVoiceVolumeSettingChanged();
		}

		private static void RoOInit()
		{
			ModSettingsManager.AddOption(new StepSliderOption(cynelioVoiceVolume, new StepSliderConfig
			{
				min = 0f,
				max = 2f,
				increment = 0.01f
			}));
			ModSettingsManager.SetModDescription("Config options relating to the BelmeNo skin mod.");
			ModSettingsManager.SetModIcon(BelmeNoPlugin.assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\BelmeNo\\Icons\\DefBelmeNoIcon.png"));
		}
	}
}
