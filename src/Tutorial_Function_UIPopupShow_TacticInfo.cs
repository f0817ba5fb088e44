/*
 * When _Visible is set, shows the tactic info popup for _TacticID with deck 0's info; otherwise
 * hides it.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_TacticInfo : Tutorial_Function
{
	[SerializeField]
	private int _TacticID = 0;
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
	{
		if(_Visible)
		{
			UIScreen_Popup.Show<UIPopupDialog_TacticInfo>("UIPopupDialog_TacticInfo", false, (UIPopupDialog_TacticInfo dlg) =>
			    {
					NetCommon.DeckInfo deckInfo = NetCommon.NetDataContainer.GetDeckInfo(0);
					// The first argument is passed as null, so only the deck and tactic info are
					// supplied.
					dlg.InitDeckInfo(null, deckInfo, NetCommon.NetDataContainer.GetTacticInfo(_TacticID));
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_TacticInfo>();
		}
	}
}
