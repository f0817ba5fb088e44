/*
 * Sends the game server a tactic level-up start request for the configured TacticID, as a scripted
 * tutorial action.
 */
using UnityEngine;

using NetCommon;
using NetCommon.Client;
using Utility;

public class Tutorial_Function_TacticResearch : Tutorial_Function
{
	[SerializeField]
	private int TacticID = 0;

	public override void OnExecuteFunction()
	{
		C2S_Tactic_LevelUpStart request = new C2S_Tactic_LevelUpStart();
		request.TacticID = TacticID;
		Singleton<NetManager>.Instance.SendToGame(request);
	}
}
