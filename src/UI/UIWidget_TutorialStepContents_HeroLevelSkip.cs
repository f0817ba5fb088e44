/*
 * Tutorial item that runs only while hero HeroID is at level HeroLv, or when that hero is not
 * found. Otherwise the step jumps straight to item SkipStepSN.
 */
using UnityEngine;

using UI;
using NetCommon;
using NetCommon.Client;
using Utility;

namespace UI
{
	public class UIWidget_TutorialStepContents_HeroLevelSkip : UIWidget_TutorialStepContents
	{
		[SerializeField]
		private	int		HeroID = 0;
		[SerializeField]
		private int		HeroLv = 0;
		[SerializeField]
		private int		SkipStepSN = 0;
		public override void	Init(UIWidget_TutorialStep parentDlg)
		{
			// Set here because base.Init is not called, and Complete needs it.
			_parentDlg				= parentDlg;

			HeroInfo heroInfo = NetDataContainer.GetHeroInfo(HeroID);
			if(null == heroInfo || heroInfo.LV == HeroLv)
			{
				Execute();
			}
			else
			{
				parentDlg.MoveStep(SkipStepSN);
			}
		}
	}
}
