/*
 * When _Visible is set, shows the hero switch popup for deck 0 and slot _TargetSlot; otherwise
 * hides it.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_HeroSwitch : Tutorial_Function
{
	[SerializeField]
	private int _TargetSlot = 0;
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
	{
		if(_Visible)
		{
			UIScreen_Popup.Show<UIPopupDialog_HeroSwitch>("UIPopupDialog_HeroSwitch", false, (UIPopupDialog_HeroSwitch dlg) =>
			    {
					dlg.InitDeckInfo(NetCommon.NetDataContainer.GetDeckInfo(0), _TargetSlot);
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_HeroSwitch>();
		}
	}
}
