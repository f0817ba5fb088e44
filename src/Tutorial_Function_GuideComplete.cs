/*
 * Sends a quest-complete request for the configured quest ID to the game server.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

public class Tutorial_Function_GuideComplete : Tutorial_Function
{
	[SerializeField]
	int _QuestID = 0;

	public override void OnExecuteFunction ()
	{
		// Records the user's exp in a static on Contents_BattleDeck before the request goes out.
		Contents_BattleDeck.SummonerExpBefore = NetDataContainer.UserInfo.Exp;

		C2S_Quest_Complete send = new C2S_Quest_Complete();
		send.Id = _QuestID;

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(send);
	}
}
