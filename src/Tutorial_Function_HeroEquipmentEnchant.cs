/*
 * Sends an equipment enchant request for the configured hero and equipment IDs; no local state is
 * changed here.
 */
using UnityEngine;

public class Tutorial_Function_HeroEquipmentEnchant : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	int EquipID	= 0;

	public override void OnExecuteFunction ()
	{
		NetCommon.C2S_Hero_EquipmentEnchant net = new NetCommon.C2S_Hero_EquipmentEnchant ();
		net.HeroID = HeroID;
		net.EquipID = EquipID;

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
