/*
 * Shows or hides the hero info popup. When it is shown, it is set up with the lobby battle deck
 * widget, deck 0, and the hero in deck 0's slot _TargetSlot.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIPopupShow_HeroInfo : Tutorial_Function
{
	[SerializeField]
	private int _TargetSlot = 0;
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
	{
		if(_Visible)
		{
			UIScreen_Popup.Show<UIPopupDialog_HeroInfo>("UIPopupDialog_HeroInfo", false, (UIPopupDialog_HeroInfo dlg) =>
			    {
					// _TargetSlot must be a valid index into deck 0's HeroIdList.
					NetCommon.DeckInfo deckInfo = NetCommon.NetDataContainer.GetDeckInfo(0);
					dlg.InitDeckInfo(UIScreen_Lobby.instance._BattleDeck, NetCommon.NetDataContainer.GetHeroInfo(deckInfo.HeroIdList[_TargetSlot]) ,NetCommon.NetDataContainer.GetDeckInfo(0));
			    });
		}
		else
		{
            UIScreen_Popup.instance.HideChild<UIPopupDialog_HeroInfo>();
		}
	}
}
