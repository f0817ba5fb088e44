/*
 * Asks the server to put a warehouse hero into a slot of deck 0. The request includes the HP of
 * whichever left-team unit currently occupies that slot.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroAdd : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	int SlotID	= 0;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.AUnitBattle unit = rpg.UnitManager.GetUnitBySlot (SlotID, InGame.TeamType.Left);

		NetCommon.C2S_Hero_Change net = new NetCommon.C2S_Hero_Change ();
		net.DeckID				= 0;
		net.DeckHeroSlot		= SlotID;
		// An empty slot sends HP 0; otherwise HP is truncated to int, so 57.9 becomes 57.
		net.DeckHeroHP			= unit != null ? (int)unit.HP : 0;
		net.WarehouseHeroID		= HeroID;
		
		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
