/*
 * Answers Game server requests on the device in place of the HTTP server. Process hands each
 * packet to Dispatch, which picks a handler by packet type, then saves the local DB and returns a
 * JSON copy of the reply. Handlers read and change the single account through User and the
 * LocalDBManager tables, often via CustomFunctions, and fill an S2C packet. Shared helpers spend
 * balances, price by remaining time, read comma or time values from the game settings, run the
 * HP-count recharge timer, take and grant items, and draw weighted indexes. All times are whole
 * seconds from Now, so stored expiry and recharge times compare directly with it.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using LocalDB;

namespace NetCommon
{
	//3. 게임서버(Game)
	//기기 안에서 게임 패킷을 처리한다. 로컬 DB(LocalDBManager)와 데이터 테이블, CustomFunctions를 사용한다.
	public static partial class LocalLogic_Game
	{
		/// <summary>
		/// Answers every Game request with its own S2C type (same ct). A request without a handler, or a
		/// handler that throws, gets an error code instead of an exception. The DB is saved (and
		/// PlayerPrefs written to disk) after every request, and the reply is a copy, so the client never
		/// holds objects of the local DB.
		/// </summary>
		public static PacketBase Process(HTTP_C2S_PacketBase packet)
		{
			// Declared outside the try so that the catch can replace it with a failure reply.
			HTTP_S2C_PacketBase reply;
			try
			{
				// Dispatch returns null for a packet type it has no case for, which becomes
				// Invalid_Packet below.
				reply = Dispatch(packet);
				if(reply == null)
				{
					reply = Fail(packet, ErrorCode.Invalid_Packet);
				}
				// Saving runs only after a handler has returned; a handler that throws skips both
				// saves.
				LocalDBManager.Save();
				UnityEngine.PlayerPrefs.Save();
			}
			catch(Exception e)
			{
				// The whole exception, with its stack, goes to the log, while the client sees only
				// FAILED.
				UnityEngine.Debug.LogError(string.Format("[LocalLogic_Game] {0} : {1}", packet.packetType, e));
				reply = Fail(packet, ErrorCode.FAILED);
			}
			
			// A serialize/deserialize round trip under the reply's runtime type keeps derived
			// fields and breaks every reference into the DB, such as Treasure_Info or the shop
			// lists that handlers assign directly.
			return Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(reply), reply.GetType()) as PacketBase;
		}
		
		static HTTP_S2C_PacketBase Dispatch(HTTP_C2S_PacketBase p)
		{
			// Each case casts the request to its own C2S type; a packet whose type and class
			// disagree reaches the handler as null.
			switch(p.packetType)
			{
			case PacketType.InitializeLoading:					return InitializeLoading();
			case PacketType.DailyReloading:						return DailyReloading();
			case PacketType.TutorialStep:						return TutorialStep(p as C2S_TutorialStep);
			case PacketType.TutorialComplete:					return TutorialComplete();
			case PacketType.CreateNickname:						return CreateNickname(p as C2S_CreateNickname);
			// 덱, 던전
			case PacketType.Deck_Unlock:						return Deck_Unlock(p as C2S_Deck_Unlock);
			case PacketType.Deck_UnlockFree:					return Deck_UnlockFree(p as C2S_Deck_UnlockFree);
			case PacketType.Deck_Indun_Change:					return Deck_Indun_Change(p as C2S_Deck_Indun_Change);
			case PacketType.Deck_Indun_Stage_Start:				return Stage_Start(p as C2S_Deck_Indun_Stage_Start);
			case PacketType.Deck_Indun_Wave_Start:				return Wave_Start(p as C2S_Deck_Indun_Wave_Start);
			case PacketType.Deck_Indun_Wave_Complete:			return Wave_Complete(p as C2S_Deck_Indun_Wave_Complete);
			case PacketType.Deck_Indun_Stage_Complete:			return Stage_Complete(p as C2S_Deck_Indun_Stage_Complete);
			case PacketType.Deck_Indun_Stage_ClearBonus:		return Stage_ClearBonus(p as C2S_Deck_Indun_Stage_ClearBonus);
			case PacketType.Deck_Indun_Farming_Start:			return Farming_Start(p as C2S_Deck_Indun_Farming_Start);
			case PacketType.Deck_Indun_Farming_Complete:		return Farming_Complete(p as C2S_Deck_Indun_Farming_Complete);
			case PacketType.Deck_Indun_TicketBuy:				return TicketBuy(p as C2S_Deck_Indun_TicketBuy);
			case PacketType.Recharge_HpByTime:					return Recharge_HpByTime();
			case PacketType.Recharge_HpByRuby:					return Recharge_HpByRuby();
			// 영웅
			case PacketType.Hero_Create:						return Hero_Create(p as C2S_Hero_Create);
			case PacketType.Hero_LevelUp:						return Hero_LevelUp(p as C2S_Hero_LevelUp);
			case PacketType.Hero_HpHeal:						return Hero_HpHeal(p as C2S_Hero_HpHeal);
			case PacketType.Hero_Death:							return Hero_Death(p as C2S_Hero_Death);
			case PacketType.Hero_RebirthByTime:					return Hero_RebirthByTime(p as C2S_Hero_RebirthByTime);
			case PacketType.Hero_RebirthByRuby:					return Hero_RebirthByRuby(p as C2S_Hero_RebirthByRuby);
			case PacketType.Hero_ReincarnationByTime:			return Hero_ReincarnationByTime(p as C2S_Hero_ReincarnationByTime);
			case PacketType.Hero_ReincarnationByRuby:			return Hero_ReincarnationByRuby(p as C2S_Hero_ReincarnationByRuby);
			case PacketType.Hero_ReincarnationCompleteByTime:	return Hero_ReincarnationCompleteByTime(p as C2S_Hero_ReincarnationCompleteByTime);
			case PacketType.Hero_ReincarnationCompleteByRuby:	return Hero_ReincarnationCompleteByRuby(p as C2S_Hero_ReincarnationCompleteByRuby);
			case PacketType.Hero_Awake:							return Hero_Awake(p as C2S_Hero_Awake);
			case PacketType.Hero_EquipmentEnchant:				return Hero_EquipmentEnchant(p as C2S_Hero_EquipmentEnchant);
			case PacketType.Hero_EquipmentPromotion:			return Hero_EquipmentPromotion(p as C2S_Hero_EquipmentPromotion);
			case PacketType.Hero_Change:						return Hero_Change(p as C2S_Hero_Change);
			// 전술, 룬, 아이템
			case PacketType.Tactic_Create:						return Tactic_Create(p as C2S_Tactic_Create);
			case PacketType.Tactic_Change:						return Tactic_Change(p as C2S_Tactic_Change);
			case PacketType.Tactic_LevelUpStart:				return Tactic_LevelUpStart(p as C2S_Tactic_LevelUpStart);
			case PacketType.Tactic_LevelUpCompleteByTime:		return Tactic_LevelUpCompleteByTime(p as C2S_Tactic_LevelUpCompleteByTime);
			case PacketType.Tactic_LevelUpCompleteByRuby:		return Tactic_LevelUpCompleteByRuby(p as C2S_Tactic_LevelUpCompleteByRuby);
			case PacketType.Rune_TableRemove:					return Rune_TableRemove(p as C2S_Rune_TableRemove);
			case PacketType.Rune_TablePush:						return Rune_TablePush(p as C2S_Rune_TablePush);
			case PacketType.Rune_TablePop:						return Rune_TablePop(p as C2S_Rune_TablePop);
			case PacketType.Item_Sell:							return Item_Sell(p as C2S_Item_Sell);
			// 퀘스트, 보물, 우편, 상점, 아레나, 친구, 이벤트, 치트
			case PacketType.Quest_Complete:						return Quest_Complete(p as C2S_Quest_Complete);
			case PacketType.Quest_Complete_Daily:				return Quest_Complete_Daily(p as C2S_Quest_Complete_Daily);
			case PacketType.Treasure_FirstGamble:				return Treasure_FirstGamble(p as C2S_Treasure_FirstGamble);
			case PacketType.Treasure_FirstConfirm:				return Treasure_FirstConfirm(p as C2S_Treasure_FirstConfirm);
			case PacketType.Treasure_SecondGamble:				return Treasure_SecondGamble(p as C2S_Treasure_SecondGamble);
			case PacketType.Mail_List:							return Mail_List();
			case PacketType.Mail_Read:							return Mail_Read(p as C2S_Mail_Read);
			case PacketType.Mail_AcceptGift:					return Mail_AcceptGift(p as C2S_Mail_AcceptGift);
			case PacketType.Shop_RefreshGoodsList_By_Time:		return Shop_RefreshGoodsList_By_Time();
			case PacketType.Shop_RefreshGoodsList:				return Shop_RefreshGoodsList();
			case PacketType.Shop_BuyGoods:						return Shop_BuyGoods(p as C2S_Shop_BuyGoods);
			case PacketType.Shop_CreateEvent:					return Shop_CreateEvent();
			case PacketType.Recharge_CoinByRuby:				return Recharge_CoinByRuby(p as C2S_Recharge_CoinByRuby);
			case PacketType.Recharge_RubyByCash_DevelopPayload:	return Recharge_RubyByCash_DevelopPayload(p as C2S_Recharge_RubyByCash_DevelopPayload);
			case PacketType.Recharge_RubyByCash:				return Recharge_RubyByCash(p as C2S_Recharge_RubyByCash);
			case PacketType.Shop_BuyMonthlyItem_DevelopPayload:	return Shop_BuyMonthlyItem_DevelopPayload(p as C2S_Shop_BuyMonthlyItem_DevelopPayload);
			case PacketType.Shop_BuyMonthlyItem:				return Shop_BuyMonthlyItem(p as C2S_Shop_BuyMonthlyItem);
			case PacketType.Arena_Info:							return Arena_Info();
			case PacketType.Arena_RivalList:					return Arena_RivalList();
			case PacketType.Arena_RankingList:					return Arena_RankingList();
			case PacketType.Arena_History:						return Arena_History();
			case PacketType.Arena_SetDefenceDeck:				return Arena_SetDefenceDeck(p as C2S_Arena_SetDefenceDeck);
			case PacketType.Arena_Play:							return Arena_Play(p as C2S_Arena_Play);
			case PacketType.Arena_Complete:						return Arena_Complete(p as C2S_Arena_Complete);
			case PacketType.Arena_Revenge:						return Arena_Revenge(p as C2S_Arena_Revenge);
			case PacketType.Arena_RemoveCool:					return Arena_RemoveCool();
			case PacketType.Arena_BuyPlayCount:					return Arena_BuyPlayCount();
			// No other players exist locally, so the friend list is always empty.
			case PacketType.Friend_List:						return new S2C_Friend_List();
			case PacketType.Friend_AddRequest:					return Fail(p, ErrorCode.Friend_Invalid_Nickname);	// 오프라인에는 다른 유저가 없다
			// Every friend action that needs another player fails with Friend_Invalid.
			case PacketType.Friend_AddSummit:					return Fail(p, ErrorCode.Friend_Invalid);
			case PacketType.Friend_Remove:						return Fail(p, ErrorCode.Friend_Invalid);
			case PacketType.Friend_SendGift:					return Fail(p, ErrorCode.Friend_Invalid);
			case PacketType.Event_Login:						return Event_Login();
			case PacketType.Event_Review:						return Event_Review();
			case PacketType.Cheat:								return Cheat(p as C2S_Cheat);
			default:
				return null;
			}
		}
		
		#region 공용 함수
		/// <summary>
		/// The single account row; every handler reads and writes balances through it, and Process
		/// persists the changes.
		/// </summary>
		static DB_USER.DATASET User { get { return LocalDBManager.DB_USER.data; } }
		
		static long Now()
		{
			// Whole seconds in the DataManager.GMT offset; stored times such as
			// nextHpRechargeTimeSec and expiry times use the same scale.
			return UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
		}
		
		/// <summary>
		/// A reply of the request's own S2C type carrying only the error code.
		/// </summary>
		static HTTP_S2C_PacketBase Fail(HTTP_C2S_PacketBase packet, ErrorCode code)
		{
			// Builds an empty reply of the request's own S2C type, so the client's callback for
			// that type still fires with the error.
			HTTP_S2C_PacketBase reply = Activator.CreateInstance(packet.GetS2CType) as HTTP_S2C_PacketBase;
			reply.ErrorCodeEnum = code;
			return reply;
		}
		
		/// <summary>
		/// Keeps the caller's reply type, so a handler can return Fail(res, code) from a method
		/// typed to its own S2C packet.
		/// </summary>
		static T Fail<T>(T reply, ErrorCode code) where T : HTTP_S2C_PacketBase
		{
			reply.ErrorCodeEnum = code;
			return reply;
		}
		
		/// <summary>
		/// Checks the balance of one price and spends it; nothing is spent when it falls short. Cash is
		/// never paid here: it goes through the billing receipt.
		/// </summary>
		static ErrorCode Pay(PriceType type, int price)
		{
			// A zero or negative price, or a Free one, succeeds without touching any balance.
			if(price <= 0 || type == PriceType.Free)
			{
				return ErrorCode.Success;
			}
			
			switch(type)
			{
			case PriceType.Coin:
				// Each case checks before it subtracts, so a shortfall returns its error with the
				// balance unchanged.
				if(User.coin < price) return ErrorCode.NotEnough_Coin;
				User.coin -= price;
				break;
			case PriceType.Ruby:
				if(User.ruby < price) return ErrorCode.NotEnough_Ruby;
				User.ruby -= price;
				break;
			case PriceType.NormalHammer:
				// Both hammer kinds report NotEnough_Key when short.
				if(User.normalHammer < price) return ErrorCode.NotEnough_Key;
				User.normalHammer -= price;
				break;
			case PriceType.AdvancedHammer:
				if(User.advancedHammer < price) return ErrorCode.NotEnough_Key;
				User.advancedHammer -= price;
				break;
			case PriceType.Hp:
				if(User.hp < price) return ErrorCode.Hero_Not_Enough_HpCount;
				User.hp -= price;
				// Spending HP count may drop it below the maximum, so the recharge timer is
				// started here.
				StartHpRecharge();
				break;
			default:
				// Any other price type, Cash included, is refused.
				return ErrorCode.FAILED;
			}
			return ErrorCode.Success;
		}
		
		/// <summary>
		/// Price scaled by the share of time left, as PriceChecker does for the client (a total of 0
		/// gives the whole price while time is left); at least 1.
		/// </summary>
		static int TimePrice(long expireTimeSec, float totalSec, int price)
		{
			// Example: 300 s left of 600 with price 10 gives 0.5, then ceil(5.0) = 5; once expired
			// the share clamps to 0 and the result is still 1.
			float per = (expireTimeSec - Now()) / totalSec;
			per = Math.Max(0f, Math.Min(1f, per));
			return Math.Max(1, (int)Math.Ceiling(per * price));
		}
		
		static string GameSettingValue(GameSetting key)
		{
			// A missing setting row reads as an empty string, which the parsers below turn into 0.
			Data_Config_GameSetting data = DataManager.Data_Config_GameSetting.Find(key);
			return data == null ? string.Empty : data.Value;
		}
		
		/// <summary>
		/// A time setting, written either as seconds or as a TimeSpan ("00:30:00"); 0 when missing.
		/// </summary>
		static int GameSettingSec(GameSetting key)
		{
			string value = GameSettingValue(key);
			int sec;
			// "1800" parses as seconds directly; "00:30:00" fails here and falls to TimeSpan,
			// which also gives 1800; text that is neither gives 0.
			if(int.TryParse(value, out sec))
			{
				return sec;
			}
			TimeSpan span;
			return TimeSpan.TryParse(value, out span) ? (int)span.TotalSeconds : 0;
		}
		
		static int GameSettingInt(GameSetting key, int index)
		{
			// A comma list indexed with the index clamped to the last entry: "5,10" read at index
			// 3 gives 10; an empty setting splits to {""} and gives 0.
			string[] list = GameSettingValue(key).Split(',');
			int value;
			return int.TryParse(list[Math.Min(index, list.Length - 1)], out value) ? value : 0;
		}
		
		/// <summary>
		/// Entry index of a comma-separated price (clamped to the last entry).
		/// </summary>
		static int PriceAt(string priceList, int index)
		{
			// A null list counts as empty, and the index is clamped at both ends: "100,200,300"
			// gives 100 at index -1 and 300 at index 5.
			string[] list = (priceList ?? string.Empty).Split(',');
			int value;
			return int.TryParse(list[Math.Max(0, Math.Min(index, list.Length - 1))], out value) ? value : 0;
		}
		
		static int SummonerLv()
		{
			// The level is derived from total exp on every call, so HpMaxCount follows level-ups
			// at once.
			return DataManager.GetSummonerLv(User.exp);
		}
		
		static int HpMaxCount()
		{
			Data_LvUpSummoner data = DataManager.Data_LvUpSummoner.Find(SummonerLv());
			// A missing level row gives a maximum of 0, so hp is never below it and no timer
			// starts.
			return data == null ? 0 : data.HpMaxCount;
		}
		
		/// <summary>
		/// Starts the HP-count timer once the count drops below the maximum.
		/// </summary>
		static void StartHpRecharge()
		{
			// The timer starts only when none is running (0), so spending again does not push back
			// a countdown already under way.
			if(User.hp < HpMaxCount() && User.nextHpRechargeTimeSec == 0)
			{
				User.nextHpRechargeTimeSec = Now() + GameSettingSec(GameSetting.Time_HpRechargeCool);
			}
		}
		
		/// <summary>
		/// Adds one HP count for every cool time passed, up to the maximum.
		/// </summary>
		static void UpdateHpRecharge()
		{
			int max = HpMaxCount();
			// At least 1 second, so a missing or zero setting still moves the timer forward and
			// the loop below ends.
			int cool = Math.Max(1, GameSettingSec(GameSetting.Time_HpRechargeCool));
			long now = Now();
			// Example: cool 600, hp 2, max 10, timer due 1300 s ago: hp becomes 3 (due 700 s ago),
			// 4 (due 100 s ago), 5 (due in 500 s), and the loop stops, keeping the partial wait.
			while(User.hp < max && User.nextHpRechargeTimeSec > 0 && User.nextHpRechargeTimeSec <= now)
			{
				User.hp++;
				User.nextHpRechargeTimeSec += cool;
			}
			// At the maximum the timer is cleared, so the next spend restarts a full cool time.
			if(User.hp >= max)
			{
				User.nextHpRechargeTimeSec = 0;
			}
			// Restarts the timer when hp sits below the maximum with no timer running, for
			// instance after the maximum rose with the level.
			StartHpRecharge();
		}
		
		/// <summary>
		/// Owned count of an item id over every grade.
		/// </summary>
		static int CountItem(int id)
		{
			int count = 0;
			// Different grades of one id are separate stacks, so every stack is summed.
			foreach(DB_ITEM.DATASET item in LocalDBManager.DB_ITEM.dataList.Values)
			{
				if(item.id == id)
				{
					count += item.count;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Takes count of an item id from its stacks; returns the last stack touched with its new
		/// (absolute) count, as the client's UpdateItemCount reads it, or null when nothing was taken.
		/// </summary>
		static ItemInfo TakeItem(int id, int count)
		{
			ItemInfo result = null;
			// Loops over a copy because RemoveItemBySn can change dataList while the loop runs.
			foreach(DB_ITEM.DATASET item in new List<DB_ITEM.DATASET>(LocalDBManager.DB_ITEM.dataList.Values))
			{
				// Once the requested count is covered, the remaining stacks are skipped.
				if(item.id != id || count <= 0)
				{
					continue;
				}
				// Example: taking 5 from stacks of 3 and 4 takes 3 from the first and 2 from the
				// second.
				int take = Math.Min(count, item.count);
				count -= take;
				CustomFunctions.RemoveItemBySn(item.sn, take);
				// Overwritten for each stack touched, so only the last stack is reported.
				result = new ItemInfo() { ID = item.id, Grade = item.grade, SN = item.sn, Count = Math.Max(0, item.count) };
			}
			// When less is owned than asked, everything owned is taken and the shortfall is not
			// reported, so a balance check has to come first.
			return result;
		}
		
		/// <summary>
		/// The stack (absolute count) of an item id, or null when none is owned.
		/// </summary>
		static ItemInfo ItemStack(int id)
		{
			// Returns the first stack found for the id, whichever grade it is.
			foreach(DB_ITEM.DATASET item in LocalDBManager.DB_ITEM.dataList.Values)
			{
				if(item.id == id)
				{
					return ToItemInfo(item);
				}
			}
			return null;
		}
		
		static ItemInfo ToItemInfo(DB_ITEM.DATASET item)
		{
			ItemInfo info = CustomFunctions.GetItemBySn(item.sn);
			// The hero a rune is equipped on comes from the DB row and is copied onto the rune
			// info.
			if(info.RuneInfo != null)
			{
				info.RuneInfo.HeroID = item.HeroID;
			}
			return info;
		}
		
		/// <summary>
		/// Adds an item and returns what the client adds: the granted count under the stack's sn (a rune
		/// with its stats).
		/// </summary>
		static ItemInfo Grant(int id, int grade, int count)
		{
			DB_ITEM.DATASET item = CustomFunctions.AddItem(id, grade, count);
			if(item == null)
			{
				// When AddItem returns null, nothing was added and nothing is reported.
				return null;
			}
			ItemInfo info = ToItemInfo(item);
			// An item with stats counts as one piece; any other item reports the granted count,
			// not the new stack total.
			info.Count = item.StatInfoList.Count > 0 ? 1 : count;
			return info;
		}
		
		static void GrantAll(List<ItemInfo> into, int[] ids, int[] grades, int[] counts, int n)
		{
			// Parallel arrays: only the first n entries are granted, never past ids.Length, and a
			// null ids grants nothing; grades and counts must be at least as long.
			for(int i = 0; ids != null && i < n && i < ids.Length; i++)
			{
				ItemInfo info = Grant(ids[i], grades[i], counts[i]);
				if(info != null)
				{
					into.Add(info);
				}
			}
		}
		
		/// <summary>
		/// An index below count drawn by the weights in per; the last one when the roll passes them all.
		/// </summary>
		static int DrawByWeight(System.Random rand, int[] per, int count)
		{
			int total = 0;
			for(int i = 0; i < count; i++)
			{
				total += per[i];
			}
			// The roll lies in [0, total); Max(1, total) keeps Next valid when every weight is 0.
			int roll = rand.Next(0, Math.Max(1, total));
			int index = 0;
			// Example: weights {50, 30, 20} and roll 65: 65 >= 50 leaves 15 at index 1, and 15 <
			// 30 stops there. With all weights 0 the walk runs on to the last index.
			while(index < count - 1 && roll >= per[index])
			{
				roll -= per[index++];
			}
			return index;
		}
		#endregion
		
		#region 초기 로딩, 튜토리얼, 닉네임
		static S2C_InitializeLoading InitializeLoading()
		{
			// Both run before the fields are copied, so the reply already shows their changes.
			Attend();
			UpdateHpRecharge();
			
			S2C_InitializeLoading res = new S2C_InitializeLoading();
			res.Exp = User.exp;
			res.NickName = User.name;
			res.Coin = User.coin;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			res.Ruby = User.ruby;
			res.HpCount = User.hp;
			res.NextHpRechargeTimeSec = User.nextHpRechargeTimeSec;
			res.TutorialStep = User.TutorialStep;
			// Handed over as the stored object; Process's JSON copy keeps the client from sharing
			// it.
			res.Treasure_Info = LocalDBManager.DB_ITEM.Treasure_Info;
			res.Deck_InfoList = GetDeckInfoList();
			res.Hero_InfoList = GetHeroInfoList();
			res.Tactic_InfoList = GetTacticInfoList();
			res.Indun_InfoList = GetIndunInfoList();
			res.Item_InfoList = GetItemInfoList();
			
			// Quests in progress are listed by id only, taken from the keys of the quest table.
			foreach(int questID in LocalDBManager.DB_QUEST.dataList.Keys)
			{
				res.Quest_List.InfoList.Add(new QuestInfo() { ID = questID });
			}
			res.Quest_List.CompleteList.AddRange(LocalDBManager.DB_QUEST.completeList);
			foreach(int questID in LocalDBManager.DB_QUEST.dailyCompleteList)
			{
				res.Quest_DailyCompleteList.InfoList.Add(new QuestInfo() { ID = questID });
			}
			
			res.ShopRefreshCount = LocalDBManager.DB_ITEM.ShopNormalRefreshCount;
			// A new account's normal shop is stocked on its first load.
			if(LocalDBManager.DB_ITEM.ShopItemInfoNormal.ShopID == 0)
			{
				// ShopID 0 marks a shop that was never stocked; if NewShopItemInfo returns null,
				// the old value is kept.
				LocalDBManager.DB_ITEM.ShopItemInfoNormal = NewShopItemInfo(ShopType.Normal) ?? LocalDBManager.DB_ITEM.ShopItemInfoNormal;
			}
			res.Shop_NormalShopItemList = LocalDBManager.DB_ITEM.ShopItemInfoNormal;
			res.Shop_EventShopItemList = LocalDBManager.DB_ITEM.ShopItemInfoCamp;
			res.Shop_EventShopExpireTimeSec = LocalDBManager.DB_ITEM.EventShopExpireTimeSec;
			res.Daily_HeroLevelUp = CustomFunctions.GetHeroDailyLevelUpCount();
			res.Daily_TacticLevelUpCount = CustomFunctions.GetTacticDailyLevelUpCount();
			res.Daily_EquipmentEnchantCount = CustomFunctions.GetHeroDailyEnchantEquipCount();
			res.Daily_CoinBuyCount = LocalDBManager.DB_ITEM.Daily_CoinBuyCount;
			res.Achievement_ShopBuyCount = LocalDBManager.DB_ITEM.ShopBuyCount;
			// A new account gets the monthly sale's whole buy count on its first load.
			if(User.TutorialStep == 0)
			{
				// Index 0 picks the first entry of the setting's comma list.
				User.EventInfo.ItemSaleRemainCount = GameSettingInt(GameSetting.Event_SaleItemMaxBuyCount, 0);
			}
			res.EventInfo = User.EventInfo;
			return res;
		}
		
		static Deck_InfoList GetDeckInfoList()
		{
			Deck_InfoList list = new Deck_InfoList();
			foreach(DB_DECK.DATASET deck in LocalDBManager.DB_DECK.dataList.Values)
			{
				list.Add(ToDeckInfo(deck));
			}
			return list;
		}
		
		static DeckInfo ToDeckInfo(DB_DECK.DATASET deck)
		{
			DeckInfo info = new DeckInfo();
			info.ID = deck.id;
			info.IndunID = deck.indunID;
			// Cloned so the reply's hero list is separate from the deck row.
			info.HeroIdList = (int[])deck.heros.Clone();
			foreach(DB_DECK.DATASET.IndunPlayInfo play in deck.indunList)
			{
				info.SetRecentStageID(play.indunID, play.stageID);
			}
			// A deck parked in a dungeon it has no play record for reports its own stage for it,
			// at least stage 1.
			if(deck.indunID > 0 && deck.FindIndunPlayInfo(deck.indunID) == null)
			{
				info.SetRecentStageID(deck.indunID, Math.Max(1, deck.stageID));
			}
			return info;
		}
		
		static Hero_InfoList GetHeroInfoList()
		{
			Hero_InfoList list = new Hero_InfoList();
			foreach(DB_HERO.DATASET hero in LocalDBManager.DB_HERO.dataList.Values)
			{
				HeroInfo info = CustomFunctions.GetHero(hero.id);
				// The heal counters come from the DB row and are set on top of what GetHero
				// builds.
				info.Daily_HpHealCount = hero.Daily_HpHealCount;
				info.Total_HpHealCount = hero.Total_HpHealCount;
				list.HeroList.Add(info);
			}
			return list;
		}
		
		static Tactic_InfoList GetTacticInfoList()
		{
			Tactic_InfoList list = new Tactic_InfoList();
			foreach(int tacticID in LocalDBManager.DB_TACTIC.dataList.Keys)
			{
				list.InfoList.Add(CustomFunctions.GetTactic(tacticID));
			}
			list.SlotList = (int[])LocalDBManager.DB_TACTIC.equipTactics.Clone();
			return list;
		}
		
		static Indun_InfoList GetIndunInfoList()
		{
			Indun_InfoList list = new Indun_InfoList();
			foreach(DB_INDUN.DATASET indun in LocalDBManager.DB_INDUN.dataList.Values)
			{
				IndunInfo info = new IndunInfo();
				info.ID = indun.id;
				info.NormalStageInfoList.AddRange(indun.stageInfoList.Values);
				foreach(StageInfo stage in indun.stageHellInfoList.Values)
				{
					// Sets IsHell on the stored StageInfo itself, so the flag is written back to
					// the DB as well.
					stage.IsHell = true;
					info.HellStageInfoList.Add(stage);
				}
				list.IndunList.Add(info);
			}
			list.FarmingInfo = LocalDBManager.DB_INDUN.FarmingInfo;
			return list;
		}
		
		static Item_InfoList GetItemInfoList()
		{
			Item_InfoList list = new Item_InfoList();
			foreach(DB_ITEM.DATASET item in LocalDBManager.DB_ITEM.dataList.Values)
			{
				list.InfoList.Add(ToItemInfo(item));
			}
			return list;
		}
		
		/// <summary>
		/// The daily reset: daily counters, daily quests, stage daily counts, free treasures.
		/// </summary>
		static S2C_DailyReloading DailyReloading()
		{
			// Resets the per-hero daily counters; totals are left alone.
			foreach(DB_HERO.DATASET hero in LocalDBManager.DB_HERO.dataList.Values)
			{
				hero.Daily_HeroLevelUp = 0;
				hero.Daily_EquipmentEnchantCount = 0;
				hero.Daily_HpHealCount = 0;
			}
			foreach(DB_TACTIC.DATASET tactic in LocalDBManager.DB_TACTIC.dataList.Values)
			{
				tactic.Daily_TacticLevelUp = 0;
			}
			foreach(DB_INDUN.DATASET indun in LocalDBManager.DB_INDUN.dataList.Values)
			{
				List<StageInfo> stages = new List<StageInfo>(indun.stageInfoList.Values);
				stages.AddRange(indun.stageHellInfoList.Values);
				foreach(StageInfo stage in stages)
				{
					// One chained assignment zeroes all three daily counters of every normal and
					// hell stage.
					stage.DailyStagePlayCount = stage.DailyStageClearCount = stage.DailyBuyTicketCount = 0;
				}
			}
			DB_ITEM item = LocalDBManager.DB_ITEM;
			item.Daily_CoinBuyCount = 0;
			item.DailyTreasureCount = 0;
			item.ShopNormalRefreshCount = 0;
			item.Treasure_Info.DailyTryCount = 0;
			// The free treasure counts are set to the daily allowance rather than added to, so
			// unused ones do not carry over.
			item.Treasure_Info.FreeNormalTreasureCount = GameSettingInt(GameSetting.DailyGive_FreeNormalTreasure, 0);
			item.Treasure_Info.FreeAdvancedTreasureCount = GameSettingInt(GameSetting.DailyGive_FreeAdvancedTreasure, 0);
			LocalDBManager.DB_QUEST.dailyCompleteList.Clear();
			LocalDBManager.DB_INDUN.ArenaDailyPlayCount = 0;
			LocalDBManager.DB_INDUN.ArenaDailyRechargeCount = 0;
			// Clearing the claimed login rewards lets each one be claimed again today.
			User.EventInfo.DailyLoginRewardList.Clear();
			
			S2C_DailyReloading res = new S2C_DailyReloading();
			res.Treasure_Info = item.Treasure_Info;
			// Matches the ShopNormalRefreshCount reset above.
			res.ShopRefreshCount = 0;
			return res;
		}
		
		static S2C_TutorialStep TutorialStep(C2S_TutorialStep req)
		{
			User.TutorialStep = req.Step;
			return new S2C_TutorialStep();
		}
		
		/// <summary>
		/// Ends the tutorial as the client records it: the tutorial dungeon 80000 and every stage of
		/// dungeon 1 played and cleared once, deck 0 moved to dungeon 1 stage 1.
		/// </summary>
		static S2C_TutorialComplete TutorialComplete()
		{
			// Step_Max marks the tutorial as finished.
			User.TutorialStep = (int)Contents_Tutorial.TutorialStep.Step_Max;
			
			Data_StageInstanceDungeon tutorial = DataManager.Data_StageInstanceDungeon.Find(80000);
			if(tutorial != null)
			{
				CustomFunctions.AddStageClarCount(80000, tutorial.StageCount, false);
			}
			Data_StageInstanceDungeon first = DataManager.Data_StageInstanceDungeon.Find(1);
			// Each stage of dungeon 1 gets its four play and clear counts set to 1, not
			// incremented.
			for(int stage = 1; first != null && stage <= first.StageCount; stage++)
			{
				StageInfo info = GetStage(1, stage, false, true);
				info.DailyStagePlayCount = info.TotalStagePlayCount = info.DailyStageClearCount = info.TotalStageClearCount = 1;
			}
			// The best stage becomes dungeon 1's last stage, or 1 when its data row is missing.
			CustomFunctions.SaveMaxStage(1, first == null ? 1 : first.StageCount);
			// Checks for deck 0 first, so an account without it does not throw.
			DB_DECK.DATASET deck = LocalDBManager.DB_DECK.dataList.ContainsKey(0) ? LocalDBManager.DB_DECK.dataList[0] : null;
			if(deck != null)
			{
				MoveDeck(deck, 1, 1);
			}
			
			S2C_TutorialComplete res = new S2C_TutorialComplete();
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			return res;
		}
		
		static S2C_CreateNickname CreateNickname(C2S_CreateNickname req)
		{
			S2C_CreateNickname res = new S2C_CreateNickname();
			if(string.IsNullOrEmpty(User.name) == false)
			{
				// A nickname can be set only once.
				return Fail(res, ErrorCode.User_Aleady_Nickname);
			}
			if(string.IsNullOrEmpty(req.Nickname) || DataManager.IsValidNickname(req.Nickname) == false)
			{
				// An empty or invalid nickname reports Friend_Invalid_Nickname, the same code the
				// friend search uses.
				return Fail(res, ErrorCode.Friend_Invalid_Nickname);
			}
			// The name is stored and echoed back in the reply.
			User.name = req.Nickname;
			res.Nickname = req.Nickname;
			return res;
		}
		#endregion
	}
}
