/*
 * When _Visible is set, shows the nickname creation popup and runs its Init; otherwise hides that
 * popup.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_CreateNickname : Tutorial_Function
{
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
    {
		if(_Visible)
		{
            UIScreen_Popup.Show<UIPopupDialog_CreateNickname>("UIPopupDialog_CreateNickname", false, (UIPopupDialog_CreateNickname dlg) =>
			    {
				    dlg.Init();
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_CreateNickname>();
		}
	}
}
