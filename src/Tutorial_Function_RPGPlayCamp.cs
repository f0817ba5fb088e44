/*
 * Starts camp mode for deck 0 with the configured indun and stage. It first saves both on the
 * deck's info, then tells the battle-deck UI that the deck is going to camp.
 */
using UnityEngine;

using InGame;
using NetCommon;
using Utility;

public class Tutorial_Function_RPGPlayCamp : Tutorial_Function
{
	[SerializeField]
	private int _IndunId = 0;
	[SerializeField]
	private int _StageId = 0;

	public override void OnExecuteFunction()
	{
		RPG_Player rpg = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(0);
		// This is skipped only when the deck is already in camp mode and the battle state is not
		// Playing.
		if(false == rpg.BattleInfo.createInfo.isCampMode || (rpg.BattleInfo.createInfo.isCampMode && BattleState.Playing == rpg.BattleState))
		{
			DeckInfo deckInfo = NetDataContainer.GetDeckInfo(0);
			deckInfo.IndunID = _IndunId;
			deckInfo.SetRecentStageID(_IndunId, _StageId);
			Singleton<GameManagerInterface>.Instance.PlayCampMode(0, _IndunId, _StageId);
			UI.UIContentsUpdater.EventCall(Contents_BattleDeck.Event.UI_DeckGoCamp, NetDataContainer.GetDeckInfo(0));
		}
			

	}
}
