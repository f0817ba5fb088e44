/*
 * Groups the settings for the UI effects played on menu events. Each PlayInfo holds a prefab path,
 * a duration, a delay and an offset, and some events take an array of them.
 */
using UnityEngine;

namespace UI
{
	[System.Serializable]
	public class UIEffectList
	{

		public UIEffectList.PlayInfo[]		equipEnchantSlot;
		public UIEffectList.PlayInfo[]		equipEnchantTotal;
		public UIEffectList.PlayInfo		equipEnchantGradeCommon;
		public UIEffectList.PlayInfo[]		equipEnchantGrade;

		public UIEffectList.PlayInfo		heroEnchantStar;
		public UIEffectList.PlayInfo		heroEnchantIcon;

		public UIEffectList.PlayInfo		mainMenuUnlock;

		public UIEffectList.PlayInfo		advancedHammerGet;
		public UIEffectList.PlayInfo		normalHammerGet;

		public UIEffectList.PlayInfo		questComplete;

		/// <summary>
		/// Only these two fields start with an instance, and the other PlayInfo fields are null
		/// until assigned.
		/// </summary>
		public UIEffectList.PlayInfo		deckHeroLvUp			= new UIEffectList.PlayInfo();
		public UIEffectList.PlayInfo		deckHeroSkillOn			= new UIEffectList.PlayInfo();

		[System.Serializable]
		public class PlayInfo
		{
			/// <summary>
			/// Starts as null, not an empty string.
			/// </summary>
			public string		prefabPath	= null;
			public float		duration	;
			public float		delay		;
			public Vector3		offset;
		};


	}
}
