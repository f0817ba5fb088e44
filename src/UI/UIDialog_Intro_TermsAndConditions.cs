/*
 * Terms-and-conditions dialog of the intro screen. It logs an error if its parent is not the intro
 * screen, and the commit button stores the acceptance in LocalSave and saves it.
 */
namespace UI
{
	using UnityEngine;

	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_TermsAndConditions")]
	public class UIDialog_Intro_TermsAndConditions : UIDialogBase
	{
		private UIScreen_Intro _IntroScreen;

		protected override void OnStartUI()
		{
			_IntroScreen = Parent as UIScreen_Intro;

			if (null == _IntroScreen)
			{
				Debug.LogError("UIDialog_Intro_Patch is not intro screen child");
			}

		}

		public override void UpdateUI()
		{
		}

		public void OnButtonCommit()
		{
			LocalSave.UserInfoData.readTermsAndConditions = true;

			LocalSave.Save();

		}

		public void OnButtonBack()
		{
		}
	}
}
