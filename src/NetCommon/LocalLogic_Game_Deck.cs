/*
 * Serves the client's deck and dungeon requests offline: unlocking decks, moving a deck to a
 * stage, stage and wave play, farming runs, ticket buys and HP recharge. Each handler checks the
 * request against the local DB (LocalDBManager) and the data tables (DataManager). On a bad
 * request it returns Fail with an error code; otherwise it changes the stored state and fills the
 * reply from it. Stage_Start moves the deck to the stage, and PlayingDeck then requires that same
 * place for the wave and stage-complete calls. Stage records are made lazily by GetStage, and
 * farming uses the single FarmingInfo slot that Farming_Start takes and Farming_Complete frees.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using LocalDB;

namespace NetCommon
{
	//덱, 던전 스테이지, 파밍, 입장권, 체력 충전
	public static partial class LocalLogic_Game
	{
		/// <summary>
		/// Null means the deck is not stored, i.e. not unlocked; most handlers treat that as
		/// Deck_Invalid, while the unlock handlers require exactly that null.
		/// </summary>
		static DB_DECK.DATASET FindDeck(int deckID)
		{
			return LocalDBManager.DB_DECK.dataList.ContainsKey(deckID) ? LocalDBManager.DB_DECK.dataList[deckID] : null;
		}
		
		/// <summary>
		/// The deck when it is playing that stage, otherwise null.
		/// </summary>
		static DB_DECK.DATASET PlayingDeck(int deckID, int indunID, int stageID)
		{
			DB_DECK.DATASET deck = FindDeck(deckID);
			// Both ids must equal the place MoveDeck last stored; a deck in indun 3 stage 2 asked
			// about stage 5 gives null, and the wave and complete handlers then fail with
			// Deck_Dungeon_History_Invalid.
			return deck != null && deck.indunID == indunID && deck.stageID == stageID ? deck : null;
		}
		
		static void MoveDeck(DB_DECK.DATASET deck, int indunID, int stageID)
		{
			// PlayingDeck reads only these two fields; SetPlayInfo gets the same pair.
			deck.indunID = indunID;
			deck.stageID = stageID;
			deck.SetPlayInfo(indunID, stageID);
		}
		
		/// <summary>
		/// Keeps the HP the client sends for the deck's four slots.
		/// </summary>
		static void KeepHeroHp(int deckID, int[] heroHp)
		{
			// A null or too-short array is dropped without an error, so the stored HP stays as it
			// was.
			if(heroHp != null && heroHp.Length >= 4)
			{
				CustomFunctions.UpdateHeroHp(deckID, heroHp);
			}
		}
		
		/// <summary>
		/// Counts a play of the stage, spending a ticket where the stage uses them.
		/// </summary>
		static void CountPlay(StageInfo stage, bool ticket)
		{
			// Both callers reject a play with no tickets left before calling this, so on this path
			// the count does not drop below zero.
			if(ticket)
			{
				stage.RemainTicketCount--;
			}
			stage.DailyStagePlayCount++;
			stage.TotalStagePlayCount++;
		}
		
		static void CountClear(int indunID, int stageID, bool isHell)
		{
			// With create true, a first clear of a stage that has no record yet makes one (with
			// its table ticket count) before counting.
			StageInfo cleared = GetStage(indunID, stageID, isHell, true);
			cleared.DailyStageClearCount++;
			cleared.TotalStageClearCount++;
		}
		
		/// <summary>
		/// The stored stage record (normal or hell list); created on request, with the table's ticket
		/// count, as AddStagePlayCount does.
		/// </summary>
		static StageInfo GetStage(int indunID, int stageID, bool isHell, bool create)
		{
			DB_INDUN.DATASET indun = LocalDBManager.DB_INDUN.Find(indunID);
			if(indun == null)
			{
				if(create == false)
				{
					return null;
				}
				// Adds the dungeon entry and looks it up again, so the new dataset is used below.
				LocalDBManager.DB_INDUN.Add(indunID);
				indun = LocalDBManager.DB_INDUN.Find(indunID);
			}
			
			// Normal and hell records sit in separate lists, so one stageID has two independent
			// sets of counters.
			Dictionary<int, StageInfo> list = isHell ? indun.stageHellInfoList : indun.stageInfoList;
			if(list.ContainsKey(stageID))
			{
				return list[stageID];
			}
			if(create == false)
			{
				return null;
			}
			
			StageInfo stage = new StageInfo();
			stage.ID = stageID;
			stage.IsHell = isHell;
			Data_StageInfoBase data = GetStageData(indunID, stageID, isHell);
			// Tickets start at the table's LimitPlayCount, or 0 with no table row; with
			// LimitPlayCount 5 the first ticketed Stage_Start sees 5 and leaves 4.
			stage.RemainTicketCount = data == null ? 0 : data.LimitPlayCount;
			list.Add(stageID, stage);
			return stage;
		}
		
		/// <summary>
		/// The clear dialog's three cards: the item ids of the stage's bonus reward row, in turn.
		/// </summary>
		static int[] BonusItems(int indunID, int stageID)
		{
			// The normal stage table is read here (isHell false), also for replies about a hell
			// stage.
			Data_StageInfoBase data = GetStageData(indunID, stageID, false);
			Data_StageItemReward reward = data == null ? null : DataManager.Data_StageItemReward.Find(data.Bonus, false);
			int[] items = new int[3];
			// With no reward row or an ItemCount of 0 the loop does not run and all three cards
			// stay 0.
			for(int i = 0; reward != null && reward.ItemCount > 0 && i < items.Length; i++)
			{
				// Items repeat when the row has fewer than three; with ItemCount 2 and items A, B
				// the cards are A, B, A.
				items[i] = reward.Item[i % reward.ItemCount];
			}
			return items;
		}
		
		/// <summary>
		/// A summoner level-up heals every living hero not in reincarnation by the new level's
		/// HpHealPercent of its max HP, as the client's level-up dialog does.
		/// </summary>
		static void HealOnLevelUp(int lvBefore)
		{
			// lvBefore is read by Stage_Complete before it pays the rewards, so a different level
			// now means the level changed during that payout.
			Data_LvUpSummoner data = DataManager.Data_LvUpSummoner.Find(SummonerLv(), false);
			if(SummonerLv() == lvBefore || data == null)
			{
				return;
			}
			// HpHealPercent is a whole percent: 30 gives 0.3, so a hero with max 1000 and hp 500
			// goes to 800, and one at 900 is capped at 1000.
			float percent = data.HpHealPercent * 0.01f;
			foreach(DB_HERO.DATASET hero in LocalDBManager.DB_HERO.dataList.Values)
			{
				// Dead heroes (hp 0) and heroes still reincarnating get no heal.
				if(hero.hp > 0 && hero.reincarnationTimeSec <= 0)
				{
					int max = HeroMaxHP(hero.id);
					// The heal amount is truncated toward zero by the int cast before the cap.
					hero.hp = Math.Min(max, hero.hp + (int)(max * percent));
				}
			}
		}
		
		static Data_StageInfoBase GetStageData(int indunID, int stageID, bool isHell)
		{
			if(isHell)
			{
				// Hell and normal rows use the same (indun, stage) key but live in different
				// tables.
				return DataManager.Data_StageInfo_NormalHell.Find(new TwoKey(indunID, stageID), false);
			}
			return DataManager.DB_Stage.Find(new TwoKey(indunID, stageID), false);
		}
		
		/// <summary>
		/// Hell stages and every dungeon that is not Normal count tickets.
		/// </summary>
		static bool UsesTicket(int indunID, bool isHell)
		{
			if(isHell)
			{
				return true;
			}
			// For normal mode an unknown dungeon counts as ticket-free.
			Data_StageInstanceDungeon dungeon = DataManager.Data_StageInstanceDungeon.Find(indunID, false);
			return dungeon != null && dungeon.DungeonType != DungeonType.Normal;
		}
		
		static S2C_Deck_Unlock Deck_Unlock(C2S_Deck_Unlock req)
		{
			S2C_Deck_Unlock res = new S2C_Deck_Unlock();
			Data_DeckUnlock data = DataManager.Data_DeckUnlock.Find(req.DeckID, false);
			// Rejects an id with no unlock row and a deck that is already stored.
			if(data == null || FindDeck(req.DeckID) != null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			// Only the coin and ruby balances are checked here; any other price type goes on to
			// UnlockHeroDeck unchecked.
			if(data.DirectUnlockPriceType == PriceType.Coin && User.coin < data.DirectUnlockPrice)
			{
				return Fail(res, ErrorCode.NotEnough_Coin);
			}
			if(data.DirectUnlockPriceType == PriceType.Ruby && User.ruby < data.DirectUnlockPrice)
			{
				return Fail(res, ErrorCode.NotEnough_Ruby);
			}
			
			// UnlockHeroDeck takes the price itself.
			DB_DECK.DATASET deck = CustomFunctions.UnlockHeroDeck(req.DeckID, true);
			res.DeckInfo = ToDeckInfo(deck);
			res.AddHeroInfo = AddDeckHero(data);
			res.Ruby = User.ruby;
			return res;
		}
		
		static S2C_Deck_UnlockFree Deck_UnlockFree(C2S_Deck_UnlockFree req)
		{
			S2C_Deck_UnlockFree res = new S2C_Deck_UnlockFree();
			Data_DeckUnlock data = DataManager.Data_DeckUnlock.Find(req.DeckID, false);
			if(data == null || FindDeck(req.DeckID) != null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			// The free path needs only the summoner level, with no price check.
			if(data.LimitSummonerLv > SummonerLv())
			{
				return Fail(res, ErrorCode.Not_Enough_SummonerLv);
			}
			
			DB_DECK.DATASET deck = CustomFunctions.UnlockHeroDeck(req.DeckID, false);
			res.DeckInfo = ToDeckInfo(deck);
			res.AddHeroInfo = AddDeckHero(data);
			return res;
		}
		
		/// <summary>
		/// The hero that comes with a deck, or null when there is none or it is already owned.
		/// </summary>
		static HeroInfo AddDeckHero(Data_DeckUnlock data)
		{
			// A CreateHeroID of 0 or less means no hero; a null from AddHero is reported the same
			// way.
			if(data.CreateHeroID <= 0 || CustomFunctions.AddHero(data.CreateHeroID) == null)
			{
				return null;
			}
			return CustomFunctions.GetHero(data.CreateHeroID);
		}
		
		static S2C_Deck_Indun_Change Deck_Indun_Change(C2S_Deck_Indun_Change req)
		{
			S2C_Deck_Indun_Change res = new S2C_Deck_Indun_Change();
			DB_DECK.DATASET deck = FindDeck(req.DeckID);
			if(deck == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			// Only the dungeon has to exist in the table before the deck is moved.
			if(DataManager.Data_StageInstanceDungeon.Find(req.IndunID, false) == null)
			{
				return Fail(res, ErrorCode.Dungeon_Invalid);
			}
			
			MoveDeck(deck, req.IndunID, req.StageID);
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			return res;
		}
		
		static S2C_Deck_Indun_Stage_Start Stage_Start(C2S_Deck_Indun_Stage_Start req)
		{
			S2C_Deck_Indun_Stage_Start res = new S2C_Deck_Indun_Stage_Start();
			DB_DECK.DATASET deck = FindDeck(req.DeckID);
			if(deck == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			// The stage must have a table row for the requested mode before any record is made.
			if(GetStageData(req.IndunID, req.StageID, req.IsHellMode) == null)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Invalid);
			}
			
			// The record is made before the ticket check, so a stage's first play sees the table's
			// ticket count.
			StageInfo stage = GetStage(req.IndunID, req.StageID, req.IsHellMode, true);
			bool ticket = UsesTicket(req.IndunID, req.IsHellMode);
			if(ticket && stage.RemainTicketCount <= 0)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Over_PlayCount);
			}
			
			// The wave starts at 0; the wave handlers then store the client's wave number.
			MoveDeck(deck, req.IndunID, req.StageID);
			deck.wave = 0;
			CountPlay(stage, ticket);
			
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			res.IsHellMode = req.IsHellMode;
			res.TotalStagePlayCount = stage.TotalStagePlayCount;
			res.DailyStagePlayCount = stage.DailyStagePlayCount;
			res.RemainTicketCount = stage.RemainTicketCount;
			res.Friend_HeroInfoList = null;	// 오프라인에는 친구가 없다
			res.SupportDeckID = req.SupportDeckID;
			return res;
		}
		
		static S2C_Deck_Indun_Wave_Start Wave_Start(C2S_Deck_Indun_Wave_Start req)
		{
			S2C_Deck_Indun_Wave_Start res = new S2C_Deck_Indun_Wave_Start();
			DB_DECK.DATASET deck = PlayingDeck(req.DeckID, req.IndunID, req.StageID);
			if(deck == null)
			{
				return Fail(res, ErrorCode.Deck_Dungeon_History_Invalid);
			}
			
			deck.wave = req.Wave;
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			res.Wave = req.Wave;
			return res;
		}
		
		/// <summary>
		/// Keeps the heroes' HP and pays the wave's coin and items (CustomFunctions rolls them).
		/// </summary>
		static S2C_Deck_Indun_Wave_Complete Wave_Complete(C2S_Deck_Indun_Wave_Complete req)
		{
			S2C_Deck_Indun_Wave_Complete res = new S2C_Deck_Indun_Wave_Complete();
			DB_DECK.DATASET deck = PlayingDeck(req.DeckID, req.IndunID, req.StageID);
			if(deck == null)
			{
				return Fail(res, ErrorCode.Deck_Dungeon_History_Invalid);
			}
			
			// HP is stored before the rewards are rolled.
			KeepHeroHp(req.DeckID, req.HeroHp);
			deck.wave = req.Wave;
			// The reply carries the coin and ruby balances after this payout rather than the
			// amount won.
			CustomFunctions.GetWaveCompleteCoin(req.DeckID, req.Wave);
			res.RewardItemList = CustomFunctions.GetWaveCompleteItems(req.DeckID);
			
			res.DeckID = req.DeckID;
			res.Wave = req.Wave;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			return res;
		}
		
		/// <summary>
		/// A success pays the summoner exp (a level-up heals), the stage items and the rescue hammer,
		/// and counts the clear; any other result only keeps the heroes' HP.
		/// </summary>
		static S2C_Deck_Indun_Stage_Complete Stage_Complete(C2S_Deck_Indun_Stage_Complete req)
		{
			S2C_Deck_Indun_Stage_Complete res = new S2C_Deck_Indun_Stage_Complete();
			DB_DECK.DATASET deck = PlayingDeck(req.DeckID, req.IndunID, req.StageID);
			if(deck == null)
			{
				return Fail(res, ErrorCode.Deck_Dungeon_History_Invalid);
			}
			
			KeepHeroHp(req.DeckID, req.HeroHp);
			// Level before any reward, for the level-up heal below.
			int lv = SummonerLv();
			
			if(req.IndunResultType == StageResultType.Success)
			{
				res.RewardItemList = CustomFunctions.GetStageCompleteItems(req.DeckID);
				HealOnLevelUp(lv);
				res.RescueRewardType = CustomFunctions.GetStageCompleteRescue(req.DeckID);
				// Counted only on success, before SaveMaxStage records the stage.
				CountClear(req.IndunID, req.StageID, req.IsHellMode);
				CustomFunctions.SaveMaxStage(req.IndunID, req.StageID);
				if(req.IsHellMode == false)
				{
					// 일반 스테이지를 깨면 지옥 스테이지가 열린다 (클라이언트와 같이)
					GetStage(req.IndunID, req.StageID, true, DataManager.Data_StageInfo_NormalHell.Find(new TwoKey(req.IndunID, req.StageID), false) != null);
				}
			}
			else
			{
				// Any non-success result gets an empty item list and no clear count.
				res.RewardItemList = new List<ItemInfo>();
			}
			// The tutorial's last battle is played after TutorialComplete; deck 0 then goes back to its
			// camp in dungeon 1 stage 1 (Tutorial_Function_RPGPlayCamp), where TutorialComplete put it.
			Data_StageInstanceDungeon dungeon = DataManager.Data_StageInstanceDungeon.Find(req.IndunID, false);
			if(dungeon != null && dungeon.DungeonType == DungeonType.Tutorial && User.TutorialStep == (int)Contents_Tutorial.TutorialStep.Step_Max)
			{
				MoveDeck(deck, 1, 1);
			}
			
			// create true, so even a failed first try gets a record and replies zero clear counts.
			StageInfo stage = GetStage(req.IndunID, req.StageID, req.IsHellMode, true);
			res.DeckID = req.DeckID;
			res.ResultType = req.IndunResultType;
			res.IsHellMode = req.IsHellMode;
			res.SummonerExp = User.exp;
			res.Coin = User.coin;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			res.TotalStageClearCount = stage.TotalStageClearCount;
			res.DailyStageClearCount = stage.DailyStageClearCount;
			// The three bonus cards are sent for every result, failures included.
			res.BonusItemList = BonusItems(req.IndunID, req.StageID);
			return res;
		}
		
		/// <summary>
		/// Pays one entry of the stage's bonus reward row, drawn by its Per weights, with a count
		/// from Count_Min to Count_Max.
		/// </summary>
		static S2C_Deck_Indun_Stage_ClearBonus Stage_ClearBonus(C2S_Deck_Indun_Stage_ClearBonus req)
		{
			S2C_Deck_Indun_Stage_ClearBonus res = new S2C_Deck_Indun_Stage_ClearBonus();
			Data_StageInfoBase data = GetStageData(req.IndunID, req.StageID, req.IsHell);
			// create false: a stage never played has no record and fails here, as does one never
			// cleared.
			StageInfo stage = GetStage(req.IndunID, req.StageID, req.IsHell, false);
			if(data == null || stage == null || stage.TotalStageClearCount <= 0)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Invalid_Complete);
			}
			
			Data_StageItemReward reward = DataManager.Data_StageItemReward.Find(data.Bonus, false);
			ItemInfo item = null;
			if(reward != null && reward.ItemCount > 0)
			{
				System.Random rand = new System.Random();
				int index = DrawByWeight(rand, reward.Per, reward.ItemCount);
				// Random.Next's upper bound is exclusive, hence the +1: Count_Min 1 and Count_Max
				// 3 give 1, 2 or 3.
				item = Grant(reward.Item[index], reward.Grade[index], rand.Next(reward.Count_Min[index], reward.Count_Max[index] + 1));
			}
			// Also fails when the row is empty or Grant returns null.
			if(item == null)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			res.DeckID = req.DeckID;
			res.BonusItemInfo = item;
			return res;
		}
		
		/// <summary>
		/// The heroes of the player's own deck that goes along as support (kept with the farming run).
		/// </summary>
		static Hero_InfoList SupportHeroes(int deckID)
		{
			Hero_InfoList list = new Hero_InfoList();
			DB_DECK.DATASET deck = FindDeck(deckID);
			if(deck != null)
			{
				foreach(int heroID in deck.heros)
				{
					// Hero ids of 0 or less are empty slots and are skipped.
					if(heroID > 0)
					{
						list.HeroList.Add(CustomFunctions.GetHero(heroID));
					}
				}
			}
			return list;
		}
		
		static S2C_Deck_Indun_Farming_Start Farming_Start(C2S_Deck_Indun_Farming_Start req)
		{
			S2C_Deck_Indun_Farming_Start res = new S2C_Deck_Indun_Farming_Start();
			DB_DECK.DATASET deck = FindDeck(req.DeckID);
			Data_StageInfo_Farming data = DataManager.Data_StageInfo_Farming.Find(new TwoKey(req.IndunID, req.StageID), false);
			// A DeckID of 0 or more means a run is under way; Farming_Complete sets -1, so only
			// one run can exist at a time.
			if(deck == null || LocalDBManager.DB_INDUN.FarmingInfo.DeckID >= 0)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			if(data == null)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Invalid);
			}
			StageInfo stage = GetStage(req.IndunID, req.StageID, false, true);
			// A LimitPlayCount of 0 lets farming run without tickets; only a positive limit spends
			// one.
			if(data.LimitPlayCount > 0 && stage.RemainTicketCount <= 0)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Over_PlayCount);
			}
			
			MoveDeck(deck, req.IndunID, req.StageID);
			CountPlay(stage, data.LimitPlayCount > 0);
			FarmingInfo farming = LocalDBManager.DB_INDUN.FarmingInfo;
			farming.DeckID = req.DeckID;
			// The support deck's heroes are kept in the slot and returned as Friend_HeroInfoList.
			farming.HeroInfoList = SupportHeroes(req.SupportDeckID);
			// As the ready screen shows it: 0.2 % off for each 100 battle power of the deck, 0.1 % for
			// the support's.
			int duration = data.Duration_Min * 60;
			// Example: 60 minutes is 3600 s; deck power 5000 gives 10 and support power 2000 gives
			// 2, so cut is 0.12 and the run lasts 3600 - 432 = 3168 s.
			float cut = (TeamPower(SupportHeroes(req.DeckID).HeroList, true) * 0.002f + TeamPower(farming.HeroInfoList.HeroList, true) * 0.001f) * 0.01f;
			farming.ExpireTimeSec = Now() + (int)(duration - duration * cut);
			
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			res.TotalStagePlayCount = stage.TotalStagePlayCount;
			res.DailyStagePlayCount = stage.DailyStagePlayCount;
			res.RemainTicketCount = stage.RemainTicketCount;
			res.FarmingExpireTimeSec = farming.ExpireTimeSec;
			res.Friend_HeroInfoList = farming.HeroInfoList;
			res.SupportDeckID = -1;
			return res;
		}
		
		/// <summary>
		/// Time over (once expired) or ruby (priced by the time left) pays coin, ruby, exp and items;
		/// a cancel pays nothing. The farming slot is freed in every case.
		/// </summary>
		static S2C_Deck_Indun_Farming_Complete Farming_Complete(C2S_Deck_Indun_Farming_Complete req)
		{
			S2C_Deck_Indun_Farming_Complete res = new S2C_Deck_Indun_Farming_Complete();
			FarmingInfo farming = LocalDBManager.DB_INDUN.FarmingInfo;
			Data_StageInfo_Farming data = DataManager.Data_StageInfo_Farming.Find(new TwoKey(req.IndunID, req.StageID), false);
			if(farming.DeckID != req.DeckID || data == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			// TimeOver needs the expiry time reached; Cancel and Ruby may end the run early.
			if(req.FarmingEndType == FarmingEndType.TimeOver && Now() < farming.ExpireTimeSec)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Invalid_Complete);
			}
			if(req.FarmingEndType == FarmingEndType.Ruby)
			{
				// The ruby price comes from TimePrice with the expiry, the full duration in
				// seconds and the table price; if payment fails the slot stays taken.
				ErrorCode paid = Pay(PriceType.Ruby, TimePrice(farming.ExpireTimeSec, data.Duration_Min * 60, data.DirectComplete_Ruby));
				if(paid != ErrorCode.Success)
				{
					return Fail(res, paid);
				}
			}
			
			res.RewardItemList = new List<ItemInfo>();
			if(req.FarmingEndType != FarmingEndType.Cancel)
			{
				System.Random rand = new System.Random();
				// Math.Max keeps the upper bound at least Coin_Min, since Random.Next throws when
				// min exceeds max; min 100 with max 50 always gives 100.
				User.coin += rand.Next(data.Coin_Min, Math.Max(data.Coin_Min, data.Coin_Max) + 1);
				res.RewardRuby = rand.Next(data.Ruby_Min, Math.Max(data.Ruby_Min, data.Ruby_Max) + 1);
				User.ruby += res.RewardRuby;
				User.exp += data.Summoner_ExpReward;
				res.RewardItemList = CustomFunctions.GetRewardItems(data.Complete_ItemReward, CustomFunctions.GetTeamIDR(req.DeckID));
				// A cancelled run counts no clear.
				CountClear(req.IndunID, req.StageID, false);
			}
			// Freed for every end type that got past the checks above.
			farming.DeckID = -1;
			farming.ExpireTimeSec = 0;
			farming.HeroInfoList = new Hero_InfoList();
			
			StageInfo stage = GetStage(req.IndunID, req.StageID, false, true);
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			res.FarmingEndType = req.FarmingEndType;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.SummonerExp = User.exp;
			res.DailyStageClearCount = stage.DailyStageClearCount;
			res.TotalStageClearCount = stage.TotalStageClearCount;
			res.BonusItemList = BonusItems(req.IndunID, req.StageID);
			return res;
		}
		
		/// <summary>
		/// Refills a stage's tickets for ruby, a limited number of times a day.
		/// </summary>
		static S2C_Deck_Indun_TicketBuy TicketBuy(C2S_Deck_Indun_TicketBuy req)
		{
			S2C_Deck_Indun_TicketBuy res = new S2C_Deck_Indun_TicketBuy();
			Data_StageInfoBase data = GetStageData(req.IndunID, req.StageID, req.IsHell);
			if(data == null)
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Invalid);
			}
			StageInfo stage = GetStage(req.IndunID, req.StageID, req.IsHell, true);
			// Buys are counted per stage record, and the same setting limits normal and hell
			// stages alike.
			if(stage.DailyBuyTicketCount >= GameSettingInt(GameSetting.Max_HellModeDailyBuyCount, 0))
			{
				return Fail(res, ErrorCode.Dungeon_Stage_Over_PlayCount);
			}
			Data_Config_Price price = DataManager.Data_Config_Price.Find(PriceConfig.HellModeDailyBuy_Price);
			// PriceAt is given the number of buys already made today, so each buy can cost
			// differently.
			ErrorCode paid = Pay(price.PriceType, PriceAt(price.Price, stage.DailyBuyTicketCount));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			stage.DailyBuyTicketCount++;
			// Tickets are set to the table limit, not added: 2 left with a limit of 5 gives 5.
			stage.RemainTicketCount = data.LimitPlayCount;
			res.DeckID = req.DeckID;
			res.IndunID = req.IndunID;
			res.StageID = req.StageID;
			res.IsHell = req.IsHell;
			res.TicketCount = stage.RemainTicketCount;
			res.DailyBuyTicketCount = stage.DailyBuyTicketCount;
			res.Ruby = User.ruby;
			return res;
		}
		
		static S2C_Recharge_HpByTime Recharge_HpByTime()
		{
			// Applies the time-based recharge first so the reply shows current HP and next
			// recharge time.
			UpdateHpRecharge();
			S2C_Recharge_HpByTime res = new S2C_Recharge_HpByTime();
			res.HpCount = User.hp;
			res.NextRechargeTimeSec = User.nextHpRechargeTimeSec;
			return res;
		}
		
		/// <summary>
		/// Buys the HP package 10000 (the price the recharge dialog shows).
		/// </summary>
		static S2C_Recharge_HpByRuby Recharge_HpByRuby()
		{
			S2C_Recharge_HpByRuby res = new S2C_Recharge_HpByRuby();
			// Package id 10000 is fixed; a missing row fails with Store_Invalid.
			Data_ShopPackageItem package = DataManager.Data_ShopPackageItem.Find(10000, false);
			if(package == null)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			ErrorCode paid = Pay(package.PriceType, package.Price);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			User.hp += package.Hp_Recharge;
			// HP may go above the maximum; at or above it the recharge timer is cleared to 0.
			if(User.hp >= HpMaxCount())
			{
				User.nextHpRechargeTimeSec = 0;
			}
			res.Ruby = User.ruby;
			res.HpCount = User.hp;
			return res;
		}
	}
}
