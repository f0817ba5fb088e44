/*
 * Simulates a lobby tab press by calling the lobby screen's own handler for the battle deck or
 * warehouse button, chosen by _TabType.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIMainTabPress : Tutorial_Function
{
	public enum TabType
	{
		BattleDeck,
		Warehouse,
	}
	[SerializeField]
	private	TabType	_TabType = 0;

	public override void OnExecuteFunction()
	{
		if(TabType.BattleDeck == _TabType)
		{
			UIScreen_Lobby.instance.OnButtonBattleDeck();
		}
		else if(TabType.Warehouse == _TabType)
		{
			UIScreen_Lobby.instance.OnButtonWarehouse();
		}
	}
}
