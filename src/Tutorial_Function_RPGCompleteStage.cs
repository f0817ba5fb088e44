/*
 * Reports deck 0's current stage as a success to the server. The request carries the deck, indun
 * and stage IDs from the battle's create info, plus the list of hero slot HP values.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

public class Tutorial_Function_RPGCompleteStage : Tutorial_Function
{
	public override void OnExecuteFunction ()
	{		
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);

		// The user's exp is stored before the request is built and sent.
		Contents_BattleDeck.SummonerExpBefore = NetDataContainer.UserInfo.Exp;

		NetCommon.C2S_Deck_Indun_Stage_Complete net = new NetCommon.C2S_Deck_Indun_Stage_Complete ();

		net.IndunResultType		= StageResultType.Success;
		net.DeckID				= rpg.BattleInfo.createInfo.deckID;
		net.IndunID				= rpg.BattleInfo.createInfo.indunID;
		net.StageID				= rpg.BattleInfo.createInfo.stageID;
		net.HeroHp 				= rpg.GetHeroSlotHpList();

		Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(net);
	}
}
