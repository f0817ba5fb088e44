/*
 * After Delay seconds, sends an HP heal request for the configured hero ID to the game server,
 * through a name-based Invoke of DelayExecute.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroHeal : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	float Delay	= 0.0f;

	public override void OnExecuteFunction ()
	{
		Invoke("DelayExecute", Delay);
	}

	void DelayExecute()
	{		
		NetCommon.C2S_Hero_HpHeal net = new NetCommon.C2S_Hero_HpHeal ();
		net.HeroID = HeroID;

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
