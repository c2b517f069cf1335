/*
 * Gives a skin its voice lines and arm bone adjustments. CreateVoiceGroups builds the voiceGroups
 * array from the static VoiceArray fields. Init later hands that array and two bone
 * transformations to an EventSub for the given SkinDef, attaches one handler per game event and
 * calls eventSub.Init(). CreateVoiceGroups must therefore run before Init. Each handler looks up a
 * VoiceController on the event's body and plays from one array; the null-conditional calls make a
 * missing body or component a no-op.
 */
using RoR2;
using MwSkinAdditions;
using UnityEngine;

namespace BelmeNo
{
    public static class MwSkinEvents
    {
        public static void Init(SkinDef skinDef)
        {
            EventSubOptions eventSubOptions = new EventSubOptions();
            // Both upper arms get the same uniform scale, (0.764, 0.764, 0.764), with mirrored z
            // offsets: +0.15 on the left and -0.15 on the right.
            eventSubOptions.boneTransformations = new BoneTransformation[]
            {
                new BoneTransformation("FSArmature/Root/Hips/Spine1/Spine2/Spine3/SpineEnd/L_Clav/L_Upperarm", Vector3.one * 0.764f, new Vector3(0f, 0f, 0.15f)),
                new BoneTransformation("FSArmature/Root/Hips/Spine1/Spine2/Spine3/SpineEnd/R_Clav/R_Upperarm", Vector3.one * 0.764f, new Vector3(0f, 0f, -0.15f))
            };
            // Reads the static field as it stands now, so if CreateVoiceGroups has not run yet the
            // options carry null.
            eventSubOptions.voiceGroups = voiceGroups;
            eventSubOptions.transformInCSS = false;
            // Options are filled in before this call because they are passed to the constructor
            // rather than set on eventSub afterward.
            EventSub eventSub = new EventSub(skinDef, eventSubOptions);
            
			// The third argument is the only per-event tuning in these handlers, ranging from 0.1
			// for primary to 1 for death.
			eventSub.TakeDamage += delegate (GameObject body, DamageReport damageReport)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(damage, body, 0.5f);
			};

			eventSub.Death += delegate (GameObject body)
			{
				// Death alone uses TryPlayRandomSoundServer instead of the Unique variant that
				// every other handler calls.
				body?.GetComponent<VoiceController>()?.TryPlayRandomSoundServer(death, body, 1f);
			};

			eventSub.DefeatBossGroup += delegate (GameObject body)
			{
				// This handler and the two teleporter handlers pass no third argument, so they get
				// whatever default the method declares.
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(defeatBossGroup, body);
			};

			eventSub.TeleporterStart += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(startTP, body);
			};

			eventSub.TeleporterEnd += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(endTP, body);
			};

			eventSub.LeavePod += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(leavePod, body);
			};

			// itemIndex is ignored, so every pickup draws from the same getItem array.
			eventSub.GetItem += delegate (GameObject body, ItemIndex itemIndex)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(getItem, body, 0.75f);
			};

			eventSub.UseUtility += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(utility, body, 0.5f);
			};

			eventSub.LevelUp += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(levelUp, body, 0.25f);
			};

			eventSub.BearDamageBlock += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(blockDamage, body, 0.6f);
			};

			eventSub.UsePrimary += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(primary, body, 0.1f);
			};

			eventSub.UseSpecial += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(special, body, 0.5f);
			};

			eventSub.UseSecondary += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(secondary, body, 0.5f);
			};

			eventSub.ShrineSuccess += delegate (GameObject body)
			{
				body?.GetComponent<VoiceController>()?.TryPlayRandomUniqueSoundServer(shrineSuccess, body, 0.6f);
			};

			// Called only after every handler is attached to eventSub.
			eventSub.Init();
        }

		public static void CreateVoiceGroups()
		{
			// Also hooks the volume refresh in Options to game load; calling this method twice
			// adds that handler twice and replaces voiceGroups.
			RoR2Application.onLoadFinished += Options.OnLoadFinished;
			// Each of the fourteen VoiceArray fields appears in exactly one group. Arrays that
			// share a group, such as the six skill and damage arrays, share one pair of values. In
			// every group the first value is no greater than the second, for example 15 and 60 for
			// getItem.
			voiceGroups = new VoiceGroup[]
			{
				new VoiceGroup(new VoiceArray[] {leavePod}, 0.5f, 0.5f),
				new VoiceGroup(new VoiceArray[] {death}, 5f, 5f),
                new VoiceGroup(new VoiceArray[] {getItem}, 15f, 60f),
                new VoiceGroup(new VoiceArray[] {shrineSuccess}, 10f, 20f),
                new VoiceGroup(new VoiceArray[] {levelUp}, 10f, 30f),
                new VoiceGroup(new VoiceArray[] {primary, damage, utility, secondary, special, blockDamage}, 0.5f, 8f),
                new VoiceGroup(new VoiceArray[] {startTP, defeatBossGroup, endTP}, 5f, 10f),
                
			};
		}
		/// <summary>
		/// Null until CreateVoiceGroups assigns it; Init copies whatever it holds at that moment.
		/// </summary>
		public static VoiceGroup[] voiceGroups;

		/// <summary>
		/// Static field initializers build these arrays before any method of the class runs, so
		/// they already exist when CreateVoiceGroups reads them.
		/// </summary>
		public static VoiceArray damage = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Damage_1", 0.8f),
            new VoiceInfo("Play_BelmeNo_Damage_2", 1.6f)
        });
		
        public static VoiceArray death = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Death_1", 1.9f),
            new VoiceInfo("Play_BelmeNo_Death_2", 3.7f)
        });
		
        public static VoiceArray defeatBossGroup = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Defeat_Boss_Group_1", 3.5f),
            new VoiceInfo("Play_BelmeNo_Defeat_Boss_Group_2", 1.6f)
        });

        public static VoiceArray getItem = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Get_Item_1", 0.7f),
            new VoiceInfo("Play_BelmeNo_Get_Item_2", 2.1f)
        });
		
        public static VoiceArray leavePod = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Leave_Pod_1", 3.2f),
            new VoiceInfo("Play_BelmeNo_Leave_Pod_2", 2.7f)
        });
		
        public static VoiceArray shrineSuccess = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Shrine_Success_1", 2.3f),
            new VoiceInfo("Play_BelmeNo_Shrine_Success_2", 5.3f)
        });
		
        public static VoiceArray startTP = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_TP_Start_1", 1.9f),
            new VoiceInfo("Play_BelmeNo_TP_Start_2", 2.2f)
        });
		
        public static VoiceArray endTP = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_TP_End_1", 2f),
            new VoiceInfo("Play_BelmeNo_TP_End_2", 3.4f)
        });
		
        public static VoiceArray blockDamage = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Block_1", 1.5f),
            new VoiceInfo("Play_BelmeNo_Block_2", 1.0f)
        });
		
        public static VoiceArray utility = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Utility_1", 0.6f),
            new VoiceInfo("Play_BelmeNo_Utility_2", 2.3f)
        });

        public static VoiceArray levelUp = new VoiceArray(new VoiceInfo[] {
            new VoiceInfo("Play_BelmeNo_Level_Up_1", 0.6f),
            new VoiceInfo("Play_BelmeNo_Level_Up_2", 2.6f)});

        /// <summary>
        /// Primary and secondary hold three entries each, while every other array holds two.
        /// </summary>
        public static VoiceArray primary = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo ("Play_BelmeNo_Primary_1", 0.6f),
            new VoiceInfo ("Play_BelmeNo_Primary_2", 1f),
            new VoiceInfo ("Play_BelmeNo_Primary_3", 1.3f)
        });

        public static VoiceArray secondary = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo ("Play_BelmeNo_Secondary_1", 1f),
            new VoiceInfo ("Play_BelmeNo_Secondary_2", 1.1f),
            new VoiceInfo ("Play_BelmeNo_Secondary_3", 1.5f)
        });

        public static VoiceArray special = new VoiceArray(new VoiceInfo[]
        {
            new VoiceInfo("Play_BelmeNo_Special_1", 1f),
            new VoiceInfo("Play_BelmeNo_Special_2", 3.7f)
        });
	}
}
