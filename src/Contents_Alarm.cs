/*
 * Turns successful server responses, scheduled timers and the lobby-loaded UI event into refreshed
 * alarm data and UI notifications. Each handler first rebuilds the alarm dictionaries it affects
 * (hero, tactic, quest, treasure) and then raises a Contents_Alarm.Event through
 * UIContentsUpdater.EventCall. A single packet type can match several blocks in OnNetworkEvent,
 * and each matching block runs in turn. OnSummonerExpUp compares the level from
 * Contents_BattleDeck.SummonerExpBefore with the level from the current exp. It queues the
 * level-up popup and hero healing when the level changed, and it can unlock at most one dungeon
 * per call.
 */
using NetCommon;
using NetCommon.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using ExcelData;

public class Contents_Alarm : AContentsController
{
	/// <summary>
	/// Values raised through UIContentsUpdater.EventCall. Tactic_CanLvUpCompleteByTime and
	/// Tactic_Level_Changed are raised with a TacticInfo argument, and the others are raised
	/// without one.
	/// </summary>
	public enum Event
	{
		/// <summary> 소지금액 변경됨 </summary>
		Money_Changed,
		
		/// <summary> 지휘관 레벨업 됨 </summary>
		Summoner_LevelUp,
		
		/// <summary> 아이템 목록 변경됨 </summary>
		Item_Changed,
		
		/// <summary> 보물상자 무료뽑기가 가능해짐 </summary>
		Treasure_Free_Changed,
		
		/// <summary> 퀘스트 완료 상태 변경됨 </summary>
		Quest_Complete_Changed,
		
		/// <summary> 전투기술 업그레이드가 완료되었음 </summary>
		Tactic_CanLvUpCompleteByTime,
		
		/// <summary> 영웅 인원수가 변경됨 </summary>
		Hero_Count_Changed,
		
		/// <summary> 영웅 레벨이 변경됨 </summary>
		Hero_Level_Changed,
		
		/// <summary> 전투기술 인원수가 변경됨 </summary>
		Tactic_Count_Changed,
		
		/// <summary> 전투기술 레벨이 변경됨 </summary>
		Tactic_Level_Changed,

		/// <summary>
		/// Raised only after a successful Deck_Unlock or Deck_UnlockFree response.
		/// </summary>
		Deck_Unlock_Changed,
	}
	

	protected override void OnInitialize()
	{
		// Routes the lobby-loaded UI event to OnUIEvent, which refreshes the lobby badges and
		// tries the event popups.
		UIEventCallback.Add(UIEvent.LobbyScene_Loaded, OnUIEvent);
	}

	/// <summary>
	/// The normal and advanced treasure cooldowns lead to the same rebuild and event. For the
	/// tactic timer, userData is cast with "as", so listeners receive null if it holds anything
	/// other than a TacticInfo.
	/// </summary>
	protected override void OnScheduleEvent(ScheduleInfo info)
	{
		if(info.eventType == ScheduleEvent.Treasure_Normal_FreeCool)
		{
			TreasureAlarmDictionary.Rebuild();
			UIContentsUpdater.EventCall(Event.Treasure_Free_Changed);			
		}
		else if(info.eventType == ScheduleEvent.Treasure_Advanced_FreeCool)
		{
			TreasureAlarmDictionary.Rebuild();
			UIContentsUpdater.EventCall(Event.Treasure_Free_Changed);
		}
		else if(info.eventType == ScheduleEvent.Tactic_LevelUpComplete)
		{
			TacticAlarmDictionary.Rebuild();
			UIContentsUpdater.EventCall(Event.Tactic_CanLvUpCompleteByTime, (info.userData as TacticInfo));
		}
	}

	protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2)
	{
	}

	protected override void OnNetworkEvent(NetCommon.PacketBase packet)
	{
		HTTP_S2C_PacketBase base_packet = packet as HTTP_S2C_PacketBase;
		// Failed responses stop here, so no block below rebuilds a dictionary or raises an event
		// on an error code.
		if(base_packet.ErrorCodeEnum != ErrorCode.Success)
			return;

		if(packet.packetType == PacketType.InitializeLoading)
		{
			// Build runs only for the InitializeLoading response, and every other successful
			// packet only calls Rebuild.
			HeroAlarmDictionary.Build();
			TacticAlarmDictionary.Build();
			QuestConditionDictionary.Build();
			TreasureAlarmDictionary.Build();
		}

		{ // 퀘스트 완료체크
			// Quest completion is recomputed after every successful packet, whatever its type,
			// because any response may change quest progress.
			QuestConditionDictionary.Rebuild();
			UIContentsUpdater.EventCall(Event.Quest_Complete_Changed);
		}
		
		{ // 보물상자무료뽑기 체크			
			// This block raises the event without a rebuild. Treasure_FirstGamble is also in the
			// list below, so the treasure dictionary is rebuilt there and Money_Changed follows.
			if(packet.packetType == PacketType.Treasure_FirstGamble)
				UIContentsUpdater.EventCall(Event.Treasure_Free_Changed);
		}

		// These are responses after which the treasure alarms are rebuilt and Money_Changed is
		// raised. For example, Hero_LevelUp matches this list and also the Hero_Level_Changed
		// block further down, so both events fire for one packet.
		if(packet.packetType == PacketType.Deck_Unlock ||
			packet.packetType == PacketType.Deck_UnlockFree||
		   packet.packetType == PacketType.Deck_Indun_Wave_Complete||
		   packet.packetType == PacketType.Deck_Indun_Stage_Complete||
		   packet.packetType == PacketType.Deck_Indun_Farming_Complete||
		   packet.packetType == PacketType.Hero_ReincarnationCompleteByRuby||
		   packet.packetType == PacketType.Hero_ReincarnationByRuby||
		   packet.packetType == PacketType.Hero_EquipmentEnchant||
		   packet.packetType == PacketType.Hero_EquipmentPromotion||
		   packet.packetType == PacketType.Hero_LevelUp||
		   packet.packetType == PacketType.Hero_RebirthByRuby||
		   packet.packetType == PacketType.Hero_HpHeal||
		   packet.packetType == PacketType.Recharge_HpByTime||
		   packet.packetType == PacketType.Recharge_HpByRuby||
		   packet.packetType == PacketType.Recharge_CoinByRuby||
		   packet.packetType == PacketType.Recharge_RubyByCash||
		   packet.packetType == PacketType.Item_Sell||
		   packet.packetType == PacketType.Mail_AcceptGift||
		   packet.packetType == PacketType.Mail_Read||
		   packet.packetType == PacketType.Quest_Complete||
		   packet.packetType == PacketType.Quest_Complete_Daily||
		   packet.packetType == PacketType.Rune_TablePop||
		   packet.packetType == PacketType.Shop_BuyGoods||
		   packet.packetType == PacketType.Shop_RefreshGoodsList||
		   packet.packetType == PacketType.Treasure_FirstGamble||
		   packet.packetType == PacketType.Treasure_SecondGamble||
		   packet.packetType == PacketType.Treasure_FirstConfirm||
		   packet.packetType == PacketType.Shop_BuyGoods||
		   packet.packetType == PacketType.Shop_BuyMonthlyItem||
		   packet.packetType == PacketType.Arena_RemoveCool||
		   packet.packetType == PacketType.Arena_BuyPlayCount||
		   packet.packetType == PacketType.Arena_Complete||
		   packet.packetType == PacketType.Tactic_LevelUpStart||
		   packet.packetType == PacketType.Tactic_LevelUpCompleteByRuby)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{				
				TreasureAlarmDictionary.Rebuild();				
				UIContentsUpdater.EventCall(Event.Money_Changed);
			}
		}

		// These are responses that can change owned items, heroes or tactics: hero and tactic
		// alarms are both rebuilt before Item_Changed so listeners read current data.
		if(packet.packetType == PacketType.Deck_Indun_Wave_Complete ||
		   packet.packetType == PacketType.Deck_Indun_Stage_ClearBonus ||
		   packet.packetType == PacketType.Deck_Indun_Stage_Complete||
		   packet.packetType == PacketType.Deck_Indun_Farming_Complete ||
		   packet.packetType == PacketType.Hero_ReincarnationCompleteByRuby||
		   packet.packetType == PacketType.Hero_ReincarnationByRuby||
		   packet.packetType == PacketType.Hero_EquipmentEnchant||
		   packet.packetType == PacketType.Hero_Create||
		   packet.packetType == PacketType.Hero_Awake ||
		   packet.packetType == PacketType.Item_Sell||
		   packet.packetType == PacketType.Treasure_FirstConfirm||
		   packet.packetType == PacketType.Treasure_SecondGamble ||
		   packet.packetType == PacketType.Rune_TableRemove ||
		   packet.packetType == PacketType.Rune_TablePush ||
		   packet.packetType == PacketType.Rune_TablePop ||
		   packet.packetType == PacketType.Mail_AcceptGift||
		   packet.packetType == PacketType.Quest_Complete || 
		   packet.packetType == PacketType.Quest_Complete_Daily ||
		   packet.packetType == PacketType.Shop_BuyGoods||	
		   packet.packetType == PacketType.Shop_BuyMonthlyItem||
		   packet.packetType == PacketType.Tactic_Create ||
		   packet.packetType == PacketType.Tactic_LevelUpStart)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				HeroAlarmDictionary.Rebuild();
				TacticAlarmDictionary.Rebuild();
				UIContentsUpdater.EventCall(Event.Item_Changed);
			}
		}

		// Hero_Create also matched the list above, so hero alarms are rebuilt again here just
		// before Hero_Count_Changed.
		if(packet.packetType == PacketType.Hero_Create)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				HeroAlarmDictionary.Rebuild();
				UIContentsUpdater.EventCall(Event.Hero_Count_Changed);
			}
		}
		if(packet.packetType == PacketType.Hero_LevelUp)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				HeroAlarmDictionary.Rebuild();
				UIContentsUpdater.EventCall(Event.Hero_Level_Changed);
			}
		}
		if(packet.packetType == PacketType.Tactic_Create || 
		   packet.packetType == PacketType.Tactic_LevelUpStart)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				TacticAlarmDictionary.Rebuild();
				UIContentsUpdater.EventCall(Event.Tactic_Count_Changed);
			}
		}
		if(packet.packetType == PacketType.Tactic_LevelUpCompleteByTime)
		{
			// The specific packet type is needed to read TacticID. The matching TacticInfo comes
			// from NetDataContainer and is sent with the event.
			S2C_Tactic_LevelUpCompleteByTime temp_packet = packet as S2C_Tactic_LevelUpCompleteByTime;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(temp_packet.TacticID);
				
				TacticAlarmDictionary.Rebuild();
				UIContentsUpdater.EventCall(Event.Tactic_Level_Changed, tacticInfo);
			}
		}
		if(packet.packetType == PacketType.Tactic_LevelUpCompleteByRuby)
		{
			S2C_Tactic_LevelUpCompleteByRuby temp_packet = packet as S2C_Tactic_LevelUpCompleteByRuby;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(temp_packet.TacticID);
				
				TacticAlarmDictionary.Rebuild();		
				UIContentsUpdater.EventCall(Event.Tactic_Level_Changed, tacticInfo);
			}
		}
		
		// Responses that can raise summoner exp. OnSummonerExpUp relies on SummonerExpBefore
		// having been set before the request was sent.
		if(packet.packetType == PacketType.Deck_Indun_Stage_Complete ||
			packet.packetType == PacketType.Quest_Complete ||
		   packet.packetType == PacketType.Quest_Complete_Daily)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				OnSummonerExpUp();	
			}
		}
		
		if(packet.packetType == PacketType.Deck_Unlock || 
			packet.packetType == PacketType.Deck_UnlockFree)
		{
			HTTP_S2C_PacketBase temp_packet = packet as HTTP_S2C_PacketBase;
			if(temp_packet.ErrorCodeEnum == ErrorCode.Success)
			{
				UIContentsUpdater.EventCall(Event.Deck_Unlock_Changed);
			}
		}
	}

	/// <summary>
	/// Levels are derived from exp through DataManager.GetSummonerLv. For example, if the stored
	/// exp maps to level 5 and current exp to level 6, Summoner_LevelUp is raised and the popups
	/// and guide update run. The dungeon unlock scan below runs whether or not the level changed.
	/// </summary>
	public static void OnSummonerExpUp()
	{

		int prevLv = DataManager.GetSummonerLv(Contents_BattleDeck.SummonerExpBefore);
		int currLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
		if(prevLv != currLv)
		{
			UIContentsUpdater.EventCall(Event.Summoner_LevelUp);

			// The dialog is pushed only if it is neither visible nor already queued, which keeps
			// one popup per level-up. HealHeroBySummonerLv runs inside the dialog's init callback,
			// so healing happens only when this push occurs.
			bool alreadyShowUI = UIScreen_Popup.IsShow<UIPopupDialog_SummonerLevelUp>("UIPopupDialog_SummonerLevelUp");
			bool reservedUI = UIScreen_Popup.HaveShowList(typeof(UIPopupDialog_SummonerLevelUp));
			if(alreadyShowUI == false && reservedUI == false)
			{
				UIScreen_Popup.PushShowDlg(typeof(UIPopupDialog_SummonerLevelUp), "UIPopupDialog_SummonerLevelUp", false, 
				   (dlg)=>{
					((UIPopupDialog_SummonerLevelUp)dlg).InitInfo();
					HealHeroBySummonerLv();
				});
			}
			
			// The review popup is requested on every level change, independent of the level-up
			// dialog check.
			EventReviewPopupShow();
			
			ContentsController.Guide.OnSummonerLvChanged();
		}

		
		//  잠금해제
		IDictionaryEnumerator rows = DataManager.Data_StageInstanceDungeon.GetEnumerator();
		// Walks the stage dungeon table and skips every dungeon already in
		// Contents_BattleDeck._UnlockList.
		while(rows.MoveNext())
		{
			var data = rows.Value as ExcelData.Data_StageInstanceDungeon;
			if(Contents_BattleDeck._UnlockList.Contains(data.Id))
				continue;
			
			// A positive LimitClearDungeonId names a prerequisite dungeon. Its stage at
			// data.StageCount must exist and have TotalStageClearCount above 0, or the row is
			// skipped.
			if(data.LimitClearDungeonId > 0)
			{
				NetCommon.IndunInfo check_info = NetDataContainer.GetIndunInfo(data.LimitClearDungeonId);
				if(check_info == null)
					continue;
				NetCommon.StageInfo stage_info = check_info.GetStageInfo(data.StageCount, false);
				if(check_info == null || stage_info == null || stage_info.TotalStageClearCount <= 0)
					continue;
			}
			
			// The first qualifying row is added to both unlock lists and queues a map-unlock
			// popup. The break leaves any further qualifying dungeons for a later call.
			if(currLv >= data.LimitSummonerLv)
			{
				Contents_BattleDeck._UnlockList.Add(data.Id);
				UIPopupDialog_WorldMap._UnlockList.Add(data.Id);

				UIScreen_Popup.PushShowDlg(typeof(UIPopupDialog_MapUnlock), "UIPopupDialog_MapUnlock", false, 
					(dlg)=>{
						((UIPopupDialog_MapUnlock)dlg).InitInfo(data);
				});
				break;
			}
		}
	}

	/// <summary>
	/// Heals living heroes that are not reincarnating (ReincarnationExpireTimeSec &lt;= 0) by the
	/// level table's HpHealPercent of max HP. Example: 30 percent with max 1000 gives 300, and HP
	/// 800 becomes 1100, then is clamped to 1000.
	/// </summary>
	private static void HealHeroBySummonerLv() {
		int currLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
		var targetInfo = DataManager.Data_LvUpSummoner.Find(currLv);
		float percent = targetInfo.HpHealPercent * 0.01f;
			
		List<HeroInfo> heroList = NetDataContainer.UserInfo.Hero_InfoList.HeroList;
		for (int i = 0; i < heroList.Count; ++i) {
			if (heroList [i].IsDeathState == false && heroList [i].ReincarnationExpireTimeSec <= 0) {
				var stat = HeroStat.GetHeroStat(heroList [i], NetDataContainer.UserInfo.Item_InfoList, true);
				int max = Stat.CalcMaxHP(stat);
				// The cast truncates: max 999 at 0.3 gives 299.7, which becomes 299.
				int heal = (int)(max * percent);
				heroList [i].HP += heal;
				if (heroList [i].HP > max) {
					heroList [i].HP = max;
				}

				// Only heroes assigned to a deck report the new HP to the in-game manager.
				DeckInfo deckInfo = NetDataContainer.GetDeckInfoByHeroID(heroList [i].ID);
				if (deckInfo != null) {
					Utility.Singleton<InGame.GameManagerInterface>.Instance.OnHeroHpHeal(deckInfo.ID, heroList [i].ID, heroList [i].HP);
				}
				

			}
		}
	}

	private static void EventReviewPopupShow()
	{
		UIScreen_Popup.Show<UIPopupDialog_Event_ReviewConfirm>("UIPopupDialog_Event_ReviewConfirm", false, 
		                                                       (dlg)=>{
			dlg.InitInfo();
		});
	}
	
	/// <summary>
	/// Lobby reopening re-raises the quest and treasure events so badges are redrawn, then requests
	/// the attendance and monthly shop popups each time.
	/// </summary>
	protected override void OnUIEvent (Enum uiEvent, params object[] args)
	{
		if(uiEvent.Equals(UIEvent.LobbyScene_Loaded)) // UI_Lobby기본형이 닫혔다가 열릴때마다 호출됨
		{
			UIContentsUpdater.EventCall(Event.Quest_Complete_Changed);
			UIContentsUpdater.EventCall(Event.Treasure_Free_Changed);
			
			EventAttendancePopupShow();
			
			EventMonthlyShopPopupShow();
		}
	}
	
	/// <summary>
	/// Requests the attendance event dialog and initializes it once it is created.
	/// </summary>
	private static void EventAttendancePopupShow()
	{
		UIScreen_Popup.Show<UIPopupDialog_Event_Attendance>("UIPopupDialog_Event_Attendance", false, 
		                                                    (dlg)=>{
			dlg.InitInfo();
		});	
	}
	
	/// <summary>
	/// Requests the monthly shop event dialog and initializes it once it is created.
	/// </summary>
	private static void EventMonthlyShopPopupShow()
	{
		UIScreen_Popup.Show<UIPopupDialog_Event_ItemMonthlyShop>("UIPopupDialog_Event_ItemMonthlyShop", false, 
		                                                         (dlg)=>{
			dlg.InitInfo();
		});	
	}
}
