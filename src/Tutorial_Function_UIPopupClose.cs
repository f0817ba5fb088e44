/*
 * Asks the popup screen to hide its child popups except the tutorial dialog, which stays open.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupClose : Tutorial_Function
{
	public override void OnExecuteFunction()
    {
        UIScreen_Popup.instance.HideChildExceptT<UIPopupDialog_Tutorial>();
	}
}
