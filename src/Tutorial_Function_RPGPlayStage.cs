/*
 * Sends the game server a stage-start request for deck 0 with the configured indun and stage IDs.
 * Nothing here waits for the reply.
 */
using UnityEngine;

using InGame;
using NetCommon;
using NetCommon.Client;
using Utility;

public class Tutorial_Function_RPGPlayStage : Tutorial_Function
{
	[SerializeField]
	private	int	_IndunId = 0;
	[SerializeField]
	private int	_StageId = 0;
	public override void OnExecuteFunction()
	{
		C2S_Deck_Indun_Stage_Start request = new C2S_Deck_Indun_Stage_Start();
		request.DeckID = 0;
		request.IndunID = _IndunId;
		request.StageID = _StageId;
		Singleton<NetManager>.Instance.SendToGame(request);
	}
}
