/*
 * Shows the special indun world map popup for the lobby's selected deck, or hides it when _Visible
 * is false. Showing it waits in a coroutine until a deck is selected and that deck's info is
 * available.
 */
using UnityEngine;
using System.Collections;

using UI;

public class Tutorial_Function_UIPopupShow_WorldMapSpecial : Tutorial_Function
{
	[SerializeField]
	private bool _Visible = false;

	public override void OnExecuteFunction()
    {
		if(_Visible)
		{
			StartCoroutine(ExecuteLoop());
		}
		else
		{
			UIScreen_Popup.instance.HideChild<UIPopupDialog_WorldMap_SpecialIndun>();
		}
	}

	IEnumerator ExecuteLoop()
	{
		// Polls at most 100 times, one second apart, and gives up without showing anything after
		// that. A deck ID below 0 means no deck is selected yet.
		for(int i=0; i<100; ++i)
		{
			int _DeckID = UIScreen_Lobby.instance._BattleDeck.GetSelectedDeckID();
			if(_DeckID < 0)
			{
				yield return new WaitForSeconds(1.0f);
				continue;
			}
			
			if(NetCommon.NetDataContainer.GetDeckInfo(_DeckID) == null)
			{
				yield return new WaitForSeconds(1.0f);
				continue;
			}
			
            UIScreen_Popup.Show<UIPopupDialog_WorldMap_SpecialIndun>("UIPopupDialog_WorldMap_SpecialIndun", false, (UIPopupDialog_WorldMap_SpecialIndun dlg) =>
    		    {
				    dlg.Init(NetCommon.NetDataContainer.GetDeckInfo(_DeckID));
					
			    });
			
			// The popup is shown once, so polling stops here.
			break;
		}
					
	}
}
