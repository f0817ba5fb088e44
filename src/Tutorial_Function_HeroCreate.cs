/*
 * Requests server-side hero creation, sending the configured hero ID in the ItemID field.
 */
using UnityEngine;

public class Tutorial_Function_HeroCreate : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;

	public override void OnExecuteFunction ()
	{
		NetCommon.C2S_Hero_Create net = new NetCommon.C2S_Hero_Create ();
		net.ItemID = HeroID;

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
