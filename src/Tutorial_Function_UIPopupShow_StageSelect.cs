/*
 * When _Visible is set, shows the stage select popup for deck 0; otherwise hides it.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_StageSelect : Tutorial_Function
{
	[SerializeField]
	private bool _Visible = false;

	[SerializeField]
	private int _IndunID = 0;

	public override void OnExecuteFunction()
	{
		if(_Visible)
		{
			UIScreen_Popup.Show<UIPopupDialog_StageSelect>("UIPopupDialog_StageSelect", false, (UIPopupDialog_StageSelect dlg) =>
			    {
					// An _IndunID of 0 means the deck's current IndunID is used; for example, 0
					// with the deck on indun 3 opens indun 3.
					dlg.Init(NetCommon.NetDataContainer.GetDeckInfo(0), 
					         0 == _IndunID ? NetCommon.NetDataContainer.GetDeckInfo(0).IndunID : _IndunID);
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_StageSelect>();
		}
	}
}
