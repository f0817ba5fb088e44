/*
 * When _Visible is set, shows the world map popup set up with deck 0's info; otherwise hides it.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_WorldMap : Tutorial_Function
{
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
    {
		if(_Visible)
		{
            UIScreen_Popup.Show<UIPopupDialog_WorldMap>("UIPopupDialog_WorldMap", false, (UIPopupDialog_WorldMap dlg) =>
			    {
				    dlg.Init(NetCommon.NetDataContainer.GetDeckInfo(0));
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_WorldMap>();
		}
	}
}
