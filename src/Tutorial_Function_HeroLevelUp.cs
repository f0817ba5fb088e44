/*
 * Sends a level-up request for the configured hero ID to the game server.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroLevelUp : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;

	public override void OnExecuteFunction ()
	{
		NetCommon.C2S_Hero_LevelUp net = new NetCommon.C2S_Hero_LevelUp ();
		net.HeroID = HeroID;

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
