/*
 * Connects the arena screens, arena battles and the server. Registered UI events go to OnUIEvent,
 * which calls a Send_ method. Each Send_ method builds a C2S packet and sends it through
 * NetManager. Successful S2C replies come back through OnNetworkEvent and are rebroadcast as
 * Contents_Arena.Event values via UIContentsUpdater. A play reply starts the stage. When an arena
 * stage clears or fails, OnGameEvent saves hero HP and reports the result with Send_ArenaComplete.
 * A revenge reply immediately triggers a play request, which closes the loop back through the play
 * branch.
 */
using ExcelData;
using NetCommon;
using NetCommon.Client;
using System;
using UI;

public class Contents_Arena : AContentsController
{
	/// <summary>
	/// Event payloads: Arena_Play carries the DeckInfo, and Arena_Complete carries an object array
	/// holding the DeckInfo and the reply packet. The others carry their S2C packet.
	/// </summary>
	public enum Event
	{
		/// <summary> 지하 제단: (실행)플레이 하기 </summary>
		Arena_Play,
		
		/// <summary> 지하 제단: (결과)플레이 완료 </summary>
		Arena_Complete,
		
		/// <summary> 지하 제단: (정보)정보 요청 </summary>
		Arena_Info,
		
		/// <summary> 지하 제단: (기록)기록 요청 </summary>
		Arena_History,
		
		/// <summary> 지하 제단: 지하 제단 대상자 요청(보복, 갱신) </summary>
		Arena_RivalList,
		
		/// <summary> 지하 제단: (실행) 보복(바로) </summary>
		Arena_Revenge,
		
		/// <summary> 지하 제단: (순위) 순위 요청 </summary>
		Arena_RankingList,
		
		/// <summary> 지하 제단: (상품) 쿨타임 제거 </summary>
		Arena_RemoveCool,
		
		/// <summary> 지하 제단: (상품) 기회 추가 구매 </summary>
		Arena_BuyPlayCount,
		
		Arena_SetDefenceDeck,
	}

	protected override void OnInitialize()
	{
		// Only UI events registered here reach OnUIEvent.
		UIEventCallback.Add(UIEvent.Arena_InfoDialogShow, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_HistoryDialogShow, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_RankingDialogShow, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_Play, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_RechargePlayCount, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_ResetCooltime, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_RefreshRivalList, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_Revenge, OnUIEvent);
		UIEventCallback.Add(UIEvent.Arena_ChangeDefenceTeam, OnUIEvent);
	}

	protected override void OnScheduleEvent(ScheduleInfo info)
	{
		
	}
	protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2)
	{
		// StageClear and StageFailed take identical steps. The win flag comes only from alive
		// counts, so with 2 alive on each side the result is a loss even after StageClear.
		if(eventType == InGame.GameEvent.StageClear)
		{
			DeckInfo entity = NetDataContainer.GetDeckInfo(rpg.DeckID);
			Data_StageInstanceDungeon cachedDataDungeon = DataManager.Data_StageInstanceDungeon.Find(entity.IndunID);
			// Battles in non-arena dungeons fall through without reporting anything.
			if(cachedDataDungeon.DungeonType == DungeonType.Arena)
			{
				int aliveCount = rpg.UnitManager.GetAliveCount(InGame.TeamType.Left);
				int aliveCountAllAi = rpg.UnitManager.GetAliveCount(InGame.TeamType.Right);
				bool win = aliveCount > aliveCountAllAi;

				int[] heroSlotHp = rpg.GetHeroSlotHpList();
				// Local hero HP is updated from the battle slots before the result is sent. The
				// same HP array goes into the request.
				NetDataContainer.UpdateHeroHP(entity, heroSlotHp);
				// The opponent's SN is taken from the right-side user in the battle.
				Send_ArenaComplete(entity, rpg.UnitManager.RightUser.Data.SN, win, aliveCount, aliveCountAllAi, heroSlotHp);
			}
		}
		else if(eventType == InGame.GameEvent.StageFailed)
		{
			DeckInfo entity = NetDataContainer.GetDeckInfo(rpg.DeckID);
			Data_StageInstanceDungeon cachedDataDungeon = DataManager.Data_StageInstanceDungeon.Find(entity.IndunID);
			if(cachedDataDungeon.DungeonType == DungeonType.Arena)
			{
				int aliveCount = rpg.UnitManager.GetAliveCount(InGame.TeamType.Left);
				int aliveCountAllAi = rpg.UnitManager.GetAliveCount(InGame.TeamType.Right);
				bool win = aliveCount > aliveCountAllAi;

				int[] heroSlotHp = rpg.GetHeroSlotHpList();
				NetDataContainer.UpdateHeroHP(entity, heroSlotHp);
				Send_ArenaComplete(entity, rpg.UnitManager.RightUser.Data.SN, win, aliveCount, aliveCountAllAi, heroSlotHp);
			}
		}
	}

	protected override void OnNetworkEvent(NetCommon.PacketBase packet)
	{
		HTTP_S2C_PacketBase base_packet = packet as HTTP_S2C_PacketBase;
		// Failed replies end here, so no arena event is raised for an error code.
		if(base_packet.ErrorCodeEnum != ErrorCode.Success)
			return;

		if(packet.packetType == PacketType.Arena_Play)
		{
			S2C_Arena_Play temp_packet = packet as S2C_Arena_Play;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				DeckInfo _deckInfo = NetDataContainer.GetDeckInfo(temp_packet.DeckID);
				// Starts the stage from the deck's IndunID and RecentStageID before listeners are
				// told, so they see the battle already launched.
				Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayStage(temp_packet.DeckID, _deckInfo.IndunID, _deckInfo.RecentStageID);
				UIContentsUpdater.EventCall(Event.Arena_Play, (_deckInfo));
			}
		}
     	else if(packet.packetType == PacketType.Arena_Complete)
		{
			S2C_Arena_Complete temp_packet = packet as S2C_Arena_Complete;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				DeckInfo _deckInfo = NetDataContainer.GetDeckInfo(temp_packet.DeckID);
				UIContentsUpdater.EventCall(Event.Arena_Complete, new object[]{_deckInfo, temp_packet});
				// The message follows the server's IsWin in the reply, not the locally computed
				// result.
				if(temp_packet.IsWin)
					UIPopupDialog_GameMessage.Show(DataManager.GetString("IDS_TEAMNOTICE_title_12"));
				else
					UIPopupDialog_GameMessage.Show(DataManager.GetString("IDS_TEAMNOTICE_title_13"));
			}
		}
		else if(packet.packetType == PacketType.Arena_Info)
		{
			S2C_Arena_Info temp_packet = packet as S2C_Arena_Info;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_Info, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_History)
		{
			S2C_Arena_History temp_packet = packet as S2C_Arena_History;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_History, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_RivalList)
		{
			S2C_Arena_RivalList temp_packet = packet as S2C_Arena_RivalList;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_RivalList, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_Revenge)
		{
			S2C_Arena_Revenge temp_packet = packet as S2C_Arena_Revenge;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				// After notifying, a play request goes out for the same deck using the SN from the
				// reply. Its answer then arrives in the Arena_Play branch.
				DeckInfo _deckInfo = NetDataContainer.GetDeckInfo(temp_packet.DeckID);
				UIContentsUpdater.EventCall(Event.Arena_Revenge, temp_packet);

				Send_ArenaPlay(_deckInfo, temp_packet.SN);
			}
		}
		else if(packet.packetType == PacketType.Arena_RankingList)
		{
			S2C_Arena_RankingList temp_packet = packet as S2C_Arena_RankingList;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_RankingList, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_RemoveCool)
		{
			S2C_Arena_RemoveCool temp_packet = packet as S2C_Arena_RemoveCool;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_RemoveCool, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_BuyPlayCount)
		{
			S2C_Arena_BuyPlayCount temp_packet = packet as S2C_Arena_BuyPlayCount;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_BuyPlayCount, temp_packet);
			}
		}
		else if(packet.packetType == PacketType.Arena_SetDefenceDeck)
		{
			S2C_Arena_SetDefenceDeck temp_packet = packet as S2C_Arena_SetDefenceDeck;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Arena_SetDefenceDeck, temp_packet);
			}
		}
	}
	
	private void Send_ArenaInfo()
	{
		C2S_Arena_Info packet = new C2S_Arena_Info();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);
	}
	
	private void Send_ArenaPlay(DeckInfo info, long OpponentSN)
	{
		C2S_Arena_Play packet = new C2S_Arena_Play();
		packet.DeckID = info.ID;
		packet.SN= OpponentSN;
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	/// <summary>
	/// Current exp is saved into Contents_BattleDeck.SummonerExpBefore before sending.
	/// Contents_Alarm.OnSummonerExpUp uses that value as the baseline for detecting a level change.
	/// </summary>
	private void Send_ArenaComplete(DeckInfo info, long OpponentSN, bool isWin, int aliveAlly, int aliveEnemy, int[] heroHp)
	{
		Contents_BattleDeck.SummonerExpBefore = NetDataContainer.UserInfo.Exp;
		
		C2S_Arena_Complete packet = new C2S_Arena_Complete();
		packet.DeckID = info.ID;
		packet.SN = OpponentSN;
		packet.IsWin = isWin;
		packet.AliveCountAlly = aliveAlly;
		packet.AliveCountEnemy = aliveEnemy;
		packet.HeroHp = heroHp;
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	private void Send_ArenaHistory()
	{
		C2S_Arena_History packet = new C2S_Arena_History();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	private void Send_ArenRivalList()
	{
		C2S_Arena_RivalList packet = new C2S_Arena_RivalList();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	/// <summary>
	/// Sends the deck and the opponent SN. The matching reply continues in the Arena_Revenge branch
	/// of OnNetworkEvent.
	/// </summary>
	private void Send_ArenaRevenge(DeckInfo info, long OpponentSN)
	{
		C2S_Arena_Revenge packet = new C2S_Arena_Revenge();
		packet.DeckID = info.ID;
		packet.SN= OpponentSN;
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	private void Send_ArenaRankingList()
	{
		C2S_Arena_RankingList packet = new C2S_Arena_RankingList();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	private void Send_ArenaRemoveCool()
	{
		C2S_Arena_RemoveCool packet = new C2S_Arena_RemoveCool();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	private void Send_ArenaBuyPlayCount()
	{
		C2S_Arena_BuyPlayCount packet = new C2S_Arena_BuyPlayCount();
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	/// <summary>
	/// Only the deck's ID is sent to set the defence deck. Listeners get the reply as
	/// Arena_SetDefenceDeck.
	/// </summary>
	private void Send_ArenaSetDefenceTeam(DeckInfo info)
	{
		C2S_Arena_SetDefenceDeck packet = new C2S_Arena_SetDefenceDeck();
		packet.DeckID = info.ID;
		Utility.Singleton<NetManager>.Instance.SendToGame(packet);		
	}
	
	protected override void OnUIEvent (Enum uiEvent, params object[] args)
	{
		if(uiEvent.Equals(UIEvent.Arena_InfoDialogShow))
		{
			Send_ArenaInfo();
		}
		else if(uiEvent.Equals(UIEvent.Arena_HistoryDialogShow))
		{
			Send_ArenaHistory();
		}
		else if(uiEvent.Equals(UIEvent.Arena_RankingDialogShow))
		{
			Send_ArenaRankingList();
		}
		else if(uiEvent.Equals(UIEvent.Arena_Play))
		{
			// Arena_Play and Arena_Revenge expect args[0] to be a DeckInfo and args[1] a boxed
			// long. Unboxing a boxed int as long throws InvalidCastException.
			DeckInfo info = (DeckInfo)args[0];
			long OpponentSN = (long)args[1];
			Send_ArenaPlay(info, OpponentSN);
		}
		else if(uiEvent.Equals(UIEvent.Arena_RechargePlayCount))
		{
			Send_ArenaBuyPlayCount();
		}
		else if(uiEvent.Equals(UIEvent.Arena_ResetCooltime))
		{
			Send_ArenaRemoveCool();
		}
		else if(uiEvent.Equals(UIEvent.Arena_RefreshRivalList))
		{
			Send_ArenRivalList();
		}
		else if(uiEvent.Equals(UIEvent.Arena_Revenge))
		{
			DeckInfo _deckInfo = (DeckInfo)args[0];
			long OpponentSN = (long)args[1];
			Send_ArenaRevenge(_deckInfo, OpponentSN);
		}
		else if(uiEvent.Equals(UIEvent.Arena_ChangeDefenceTeam))
		{
			// args[0] must be the DeckInfo chosen as the new defence deck.
			DeckInfo _deckInfo = (DeckInfo)args[0];
			Send_ArenaSetDefenceTeam(_deckInfo);
		}
	}
}
