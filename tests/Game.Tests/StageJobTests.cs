using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LocalDB;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using Utility;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// The deck, stage and result jobs from the lobby, as a user presses them: picking a deck and
	/// unlocking one, choosing a stage from camp, the world map and the special map, a battle run
	/// in the deck's slot to its result dialog and its buttons, the clear bonus, farming, leaving
	/// a dungeon, hell-mode tickets, an arcade run and the HP recharge of the top bar.
	/// </summary>
	[Collection("Engine")]
	public class StageJobTests : HostTestBase
	{
		// Exceptions logged since the lobby came up.
		readonly List<string> _Exceptions = new List<string>();

		public StageJobTests()
		{
			EngineHost.LogSink = line => { if (line.Contains("Exception")) _Exceptions.Add(line); };
		}

		/// <summary>
		/// The lobby of an account past its tutorial (the cheat window's skip request, then a
		/// restart), its summoner at the given exp and the change made in the saved server DB; deck 0
		/// sits in camp.
		/// </summary>
		void Lobby(int exp = 0, Action change = null)
		{
			HostOptions options = new HostOptions { DataDir = _Data, MaxFrames = 600 };
			Assert.True(GameHost.Run(options));
			NetManager.Instance.SendToGame(new C2S_TutorialComplete());
			LocalDBManager.DB_USER.data.exp = exp;
			change?.Invoke();
			LocalDBManager.Save();
			PlayerPrefs.Save();
			Assert.True(GameHost.Run(options));
			_Exceptions.Clear();
		}

		static void Step(int seconds = 1)
		{
			EngineHost.Step(seconds * 30);
		}

		static bool Until(Func<bool> done, int seconds)
		{
			for (int i = 0; i < seconds * 30 && !done(); i++)
				EngineHost.Step();
			return done();
		}

		// A serialized widget or a field the dialog keeps to itself.
		static T Get<T>(Component ui, string field)
		{
			return (T)ui.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
		}

		static string Label(Component ui, string field)
		{
			return Get<UILabel>(ui, field).text;
		}

		static DeckInfo Deck(int id)
		{
			return NetDataContainer.GetDeckInfo(id);
		}

		static bool Enabled(Component ui, string button)
		{
			return Get<UIButton>(ui, button).enabled;
		}

		static bool Fighting(InGame.RPG_Player rpg)
		{
			return !rpg.BattleInfo.createInfo.isCampMode && rpg.BattleState == BattleState.Playing;
		}

		// The item ids of the stage's bonus reward row, and the ids on the clear dialog's three cards.
		static int[] BonusRow(int indun)
		{
			return ExcelData.DataManager.Data_StageItemReward.Find(ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(indun, 1)).Bonus).Item;
		}

		static int[] Cards()
		{
			return Get<UIWidget_Slot_Item[]>(Find<UIDialog_BattleDeck_StageClearBonus>(), "_Widget_BonusItem_SlotItem").Take(3).Select(card => card._DataItem.Id).ToArray();
		}

		// Each item id with its count: the save's and the screen's.
		static string Bag(IEnumerable<(int id, int count)> items)
		{
			return string.Join(" ", items.GroupBy(i => i.id).Where(g => g.Sum(i => i.count) != 0).OrderBy(g => g.Key).Select(g => g.Key + "x" + g.Sum(i => i.count)));
		}

		static void ScreenHoldsTheSavedItems()
		{
			Assert.Equal(Bag(LocalDBManager.DB_ITEM.dataList.Values.Select(i => (i.id, i.count))), Bag(NetDataContainer.Item_InfoList.InfoList.Select(i => (i.ID, i.Count))));
		}

		static long Now()
		{
			return UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
		}

		// The summoner's camp button and its confirm: the deck leaves its stage for camp.
		static void LeaveForCamp()
		{
			Find<UIDialog_BattleDeck_Summoner>().OnButton_GotoCamp();
			Assert.True(GameHost.Press("OnButton_OK"));
			Step();
		}

		// From camp, the current stage's ready screen, then its start.
		static void StartCurrentStage()
		{
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_StartGame();
		}

		// Picks a dungeon on the special map of the camp.
		static void SpecialMap(int indun)
		{
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_Special_WorldMap();
			Step();
			Object.FindObjectsOfType<UIWidget_WorldMap_DungeonInfo>().First(map => map._Indun_ID == indun && map.gameObject.activeInHierarchy).OnButton_Select();
			Step();
		}

		[Fact]
		public void DeckTab_ShowsTheLockedDeck_WhoseRubyUnlockOpensItsCamp_WhileTheFreeOneWaitsForTheLevel()
		{
			Lobby();
			// A tab for each deck slot.
			Assert.Equal(Find<UIScreen_BattleDeck>().GetComponentsInChildren<UIScreen_BattleDeck_Slot>(true).Length, Get<UIWidget_BattleDeck_TabButton[]>(Find<UIScreen_BattleDeck>(), "_ButtonDeck").Length);
			Find<UIScreen_BattleDeck>().OnButtonSlot2();
			Step();
			UIDialog_BattleDeck_BattleDeckUnlock unlock = Find<UIDialog_BattleDeck_BattleDeckUnlock>();
			Assert.NotNull(unlock);

			// Free needs summoner level 5: no request.
			unlock.OnButton_FreeUnlock();
			Step();
			Assert.Null(Deck(1));

			unlock.OnButton_DirectUnlock();
			Step();
			Assert.NotNull(Deck(1));
			Assert.Equal(0, NetDataContainer.UserInfo.Ruby);
			Assert.NotNull(LocalDBManager.DB_DECK.dataList[1]);
			Assert.Contains(Object.FindObjectsOfType<UIDialog_InGame_PlayInfo_Camp>(), camp => camp.gameObject.activeInHierarchy && camp.GetComponentInParent<UIScreen_BattleDeck_Slot>().name.StartsWith("UIScreen_BattleDeck_Slot1"));
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void TopBar_ShowsTheHpInfo_AndBuysHpForRuby()
		{
			Lobby();
			UIWidget_MoneyInfo money = Find<UIWidget_MoneyInfo>();
			money.OnButton_HpInfoShow();
			Step();
			Assert.NotNull(Find<UIPopupDialog_HPRechargeInfo>());

			int hp = NetDataContainer.UserInfo.HpCount;
			money.OnButton_HpAdd();
			Step();
			Find<UIPopupDialog_HPRechargeConfirm>().OnButton_Buy();
			Step();
			Assert.Equal(hp + 20, NetDataContainer.UserInfo.HpCount);
			Assert.Equal(90, LocalDBManager.DB_USER.data.ruby);
			Assert.Equal((hp + 20) + "/21", Label(money, "_Label_HpCount"));
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void WorldMapStage_PlaysItsWavesInTheDeckSlot_ToTheClear_WhoseBonusCardFreesNextStage()
		{
			// The summoner 10 exp short of level 2; hero 10003 hurt, out of the deck; the two left at
			// level 20 and full HP, so that they clear the waves whose warriors hit back.
			Lobby(90, () =>
			{
				LocalDBManager.DB_DECK.dataList[0].heros[2] = 0;
				LocalDBManager.DB_HERO.Find(10003).hp = 1;
				foreach (int id in new[] { 10001, 10002 })
				{
					LocalDBManager.DB_HERO.Find(id).lv = 20;
					LocalDBManager.DB_HERO.Find(id).hp = CustomFunctions.CalcHeroMaxHP(id);
				}
			});
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_Normal_WorldMap();
			Step();
			Object.FindObjectsOfType<UIWidget_WorldMap_DungeonInfo>().First(map => map._Indun_ID == 1).OnButton_Select();
			Step();
			Object.FindObjectsOfType<UIWidget_StageSelect_StageInfo>().First(stage => stage.gameObject.activeInHierarchy && stage._StageData.StageId == 1).OnButton_Selected();
			Step();
			UIDialog_InGame_IndunReady_Normal ready = Find<UIDialog_InGame_IndunReady_Normal>();
			Assert.EndsWith(" 1", Label(ready, "_Label_StageName"));

			int clears = LocalDBManager.DB_INDUN.Find(1).stageInfoList[1].TotalStageClearCount;
			// The reward row (1, the waves' and the clear's) drops its fragment and its rune each time.
			ExcelData.Data_StageItemReward reward = ExcelData.DataManager.Data_StageItemReward.Find(1);
			int[] per = reward.Per;
			reward.Per = new[] { 100, 0, 100 };
			var before = LocalDBManager.DB_ITEM.dataList.Values.Select(i => (i.id, -i.count)).ToList();
			ready.OnButton_StartGame();
			bool cleared = Until(() => Find<UIDialog_InGame_StageClear>() != null, 200);
			reward.Per = per;
			Assert.True(cleared);
			UIDialog_InGame_StageClear clear = Find<UIDialog_InGame_StageClear>();
			Assert.Equal(3, Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0).BattleInfo.waveCount + 1);
			Assert.Equal(clears + 1, LocalDBManager.DB_INDUN.Find(1).stageInfoList[1].TotalStageClearCount);
			Assert.False(Enabled(clear, "_Button_NextStage"));
			Assert.Equal(BonusRow(1), Cards());
			// Each drop of the waves and the clear is on the result screen once, as in the save.
			var shown = Get<List<UIWidget_Slot_Item>>(Find<UIDialog_BattleDeck_StageClearBonus>(), "_ItemRewardList").Where(slot => slot._DataItem != null && slot._DataItem.Id < 80000);
			Assert.Equal(Bag(LocalDBManager.DB_ITEM.dataList.Values.Select(i => (i.id, i.count)).Concat(before)), Bag(shown.Select(slot => (slot._DataItem.Id, slot._ItemCount))));
			// Each rune is listed, as the rune switch list and the warehouse read them, with its saved stats.
			Assert.True(LocalDBManager.DB_ITEM.dataList.Values.Count(i => i.id == 40002) > before.Count(i => i.id == 40002));
			Assert.Equal(LocalDBManager.DB_ITEM.dataList.Values.Where(i => i.StatInfoList.Count > 0).Select(i => i.sn + ":" + i.StatInfoList[0].StatValue).OrderBy(r => r), NetDataContainer.GetRuneList().Select(r => r.SN + ":" + r.RuneInfo.StatInfoList[0].StatValue).OrderBy(r => r));
			// The level-up healed the hero, on the screen and in the save.
			Assert.Equal(CustomFunctions.CalcHeroMaxHP(10003), LocalDBManager.DB_HERO.Find(10003).hp);
			Assert.Equal(LocalDBManager.DB_HERO.Find(10003).hp, NetDataContainer.GetHeroInfo(10003).HP);

			// The card pays an entry drawn by the row's weights: here only the second, 6001 x1-2.
			reward.Per = new[] { 0, 100, 0 };
			Find<UIDialog_BattleDeck_StageClearBonus>().OnButton_Bonus1();
			Step(2);
			reward.Per = per;
			Assert.Equal(6001, Cards()[0]);
			Assert.InRange(NetDataContainer.GetData<S2C_Deck_Indun_Stage_ClearBonus>(PacketType.Deck_Indun_Stage_ClearBonus).BonusItemInfo.Count, 1, 2);
			Assert.True(Enabled(clear, "_Button_NextStage"));
			// The waves' drops, the clear's items and the bonus card's one: the screen holds what was saved.
			ScreenHoldsTheSavedItems();
			clear.OnButton_NextStage();
			Step();
			Assert.EndsWith(" 2", Label(Find<UIDialog_InGame_IndunReady_Normal>(), "_Label_StageName"));
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void Stage_FailsWhenTheTeamFalls_RetryShowsTheReadyScreen_AndCampTheCamp()
		{
			Lobby();
			// The back key's "cancel" opens the cheat window, whose button fells the team.
			EngineHost.PressKey(KeyCode.Escape);
			Step();
			Assert.True(GameHost.Press("OnButton_Cancel"));
			int clears = LocalDBManager.DB_INDUN.Find(1).stageInfoList[1].TotalStageClearCount;
			InGame.RPG_Player rpg = Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0);
			StartCurrentStage();
			Assert.True(Until(() => Fighting(rpg), 30));
			EngineHost.PressGuiButton("히어로 다 죽이기");
			Assert.True(Until(() => Find<UIDialog_InGame_StageFail>() != null, 10));
			Assert.Equal(clears, LocalDBManager.DB_INDUN.Find(1).stageInfoList[1].TotalStageClearCount);
			// A fallen hero waits out his regen time (600 s), or is revived now for ruby.
			int hero = Deck(0).HeroIdList[0];
			Assert.InRange(LocalDBManager.DB_HERO.Find(hero).hpFullTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT), 590, 600);

			Find<UIDialog_InGame_StageFail>().OnButton_Retry();
			Step();
			Assert.NotNull(Find<UIDialog_InGame_IndunReady_Normal>());
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_Back();
			Step();
			Assert.NotNull(Find<UIDialog_InGame_PlayInfo_Camp>());
			UIWidget_BattleDeck_HeroListInfo slot = Object.FindObjectsOfType<UIWidget_BattleDeck_HeroListInfo>().First(w => w.gameObject.activeInHierarchy && w.HeroID == hero);
			Assert.Equal(UIWidget_BattleDeck_HeroListInfo.State.Regen, Get<UIWidget_BattleDeck_HeroListInfo.State>(slot, "_CurState"));
			slot.OnButton_DirectRegen();
			Step();
			Assert.True(LocalDBManager.DB_HERO.Find(hero).hp > 0);
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void LeavingMidBattle_AfterTheConfirm_KeepsTheHeroesHpAndGoesToCamp_WhereTheEventShopOpens()
		{
			Lobby();
			InGame.RPG_Player rpg = Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0);
			StartCurrentStage();
			Assert.True(Until(() => Fighting(rpg), 30));
			Step(3);
			Find<UIDialog_BattleDeck_Summoner>().OnButton_GotoCamp();
			Step();
			Assert.True(GameHost.Press("OnButton_OK"));
			Step();
			Assert.NotNull(Find<UIDialog_InGame_PlayInfo_Camp>());
			Assert.True(rpg.BattleInfo.createInfo.isCampMode);
			int hero = Deck(0).HeroIdList[0];
			Assert.Equal(NetDataContainer.GetHeroInfo(hero).HP, LocalDBManager.DB_HERO.Find(hero).hp);
			// Leaving the dungeon opened the camp's event shop, a slot a good.
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_EventShop();
			Assert.Equal(ExcelData.DataManager.Data_ShopItemList.Find(NetDataContainer.UserInfo.Shop_EventShopItemList.ShopItemListID).ItemCount, Object.FindObjectsOfType<UIWidget_Shop_Item_Slot>().Count(slot => slot.gameObject.activeInHierarchy));
			Assert.Empty(_Exceptions);

			// The next start's camp, the event shop still open: the campfire plays its event clips.
			List<string> log = new List<string>();
			Action<string> sink = EngineHost.LogSink;
			EngineHost.LogSink = line => { sink(line); log.Add(line); };
			Assert.True(GameHost.Run(new HostOptions { DataDir = _Data, MaxFrames = 600 }));
			Step(3);
			Assert.DoesNotContain(log, line => line.Contains("Play fail"));
		}

		[Fact]
		public void SpecialMap_MovesTheDeckToTheMine_WhoseStageRunsToItsTimeLimit_AndCompleteReturnsToCamp()
		{
			Lobby(500);
			SpecialMap(20000);
			Assert.Equal(20000, LocalDBManager.DB_DECK.dataList[0].indunID);
			Find<UIDialog_InGame_IndunReady_Special>().OnButton_StartGame();
			Assert.True(Until(() => Find<UIDialog_InGame_StageSpecialComplete>() != null, 60));
			StageInfo stage = LocalDBManager.DB_INDUN.Find(20000).stageInfoList[1];
			Assert.Equal(1, stage.TotalStageClearCount);
			Assert.Equal(2, stage.RemainTicketCount);

			Find<UIDialog_InGame_StageSpecialComplete>().OnButton_Camp();
			Step();
			Assert.NotNull(Find<UIDialog_InGame_PlayInfo_Camp>());
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void Arcade_StartsAWaveAsTheLastOneIsOut_UntilTheStageEnds()
		{
			Lobby(500);
			int waves = 0;
			NetReceiveCallback.AddReceiveCallback(packet => waves += packet.packetType == PacketType.Deck_Indun_Wave_Start ? 1 : 0);
			SpecialMap(70000);
			Find<UIDialog_InGame_IndunReady_Special>().OnButton_StartGame();
			Assert.True(Until(() => Find<UIDialog_InGame_StageSpecialComplete>() != null, 200));
			// A wave starts once all of the last one's monsters are out: a few in the 180 s.
			Assert.InRange(waves, 1, 100);
			Assert.Equal(1, LocalDBManager.DB_INDUN.Find(70000).stageInfoList[1].TotalStageClearCount);
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void DungeonTwo_TheFirstClearOpensItsHellStage_AndTheBonusRuneFitsTheRuneTable()
		{
			Lobby(100);
			UIEventCallback.EventCall(UIEvent.DeckWorldMapSelected, Deck(0), 2, 1);
			Step();
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_StartGame();
			Assert.True(Until(() => Find<UIDialog_InGame_StageClear>() != null, 200));
			Assert.Equal(3, NetDataContainer.GetIndunInfo(2).GetStageInfo(1, true).RemainTicketCount);

			// The stage's bonus card is the rune of life (its row's first entry, fixed here), whose type
			// slot the rune table of the next run has.
			ExcelData.Data_StageItemReward reward = ExcelData.DataManager.Data_StageItemReward.Find(2);
			int[] per = reward.Per;
			reward.Per = new[] { 100, 0, 0 };
			Find<UIDialog_BattleDeck_StageClearBonus>().OnButton_Bonus1();
			Step(2);
			reward.Per = per;
			Assert.True(GameHost.Run(new HostOptions { DataDir = _Data, MaxFrames = 600 }));
			Find<UIWidget_BattleDeck_HeroListInfo>().OnButton_HeroInfo();
			Step();
			Find<UIPopupDialog_HeroInfo>().OnButton_RuneTable();
			Step();
			UIWidget_HeroInfo_RuneTypeSlot rune = Object.FindObjectsOfType<UIWidget_HeroInfo_RuneTypeSlot>().Single(slot => slot.gameObject.activeInHierarchy && Get<int>(slot, "_RuneID") == 40002);
			int owned = LocalDBManager.DB_ITEM.dataList.Values.Count(item => item.id == 40002);
			Assert.True(owned > 0);
			Assert.Equal(owned.ToString(), Label(rune, "_Label_RuneCount"));
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void Farming_EndsNowForRuby_ByTimeOnceExpired_OrIsCancelledToCamp()
		{
			Lobby(1000);
			FarmingInfo farming = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;
			InGame.RPG_Player rpg = Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0);
			// The deck's last battle in hell mode (left for camp): farming's camp, whose dungeon has
			// no hell rows, still loads its background and heroes.
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_HellMode();
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_StartGame();
			Step();
			LeaveForCamp();
			SpecialMap(30000);
			Assert.Empty(_Exceptions);
			Assert.Equal(BattleState.Playing, rpg.BattleState);
			// The four time buttons read stages 1 to 4: each run is longer than the one before.
			UIDialog_InGame_IndunReady_Farming ready = Find<UIDialog_InGame_IndunReady_Farming>();
			List<TimeSpan> times = new List<TimeSpan>();
			foreach (Action button in new Action[] { ready.OnButton_TimeSelect1, ready.OnButton_TimeSelect2, ready.OnButton_TimeSelect3, ready.OnButton_TimeSelect4 })
			{
				button();
				times.Add(TimeSpan.Parse(Label(ready, "_Label_FarmingTime")));
			}
			Assert.Equal(times.OrderBy(time => time).Distinct(), times);
			ready.OnButton_TimeSelect1();
			long shown = (long)TimeSpan.Parse(Label(ready, "_Label_FarmingTime")).TotalSeconds;
			long start = Now();
			ready.OnButton_StartGame();
			Step();
			Assert.Equal(0, LocalDBManager.DB_INDUN.FarmingInfo.DeckID);
			Assert.Equal(ExcelData.DataManager.GetString("IDS_DUNGEON_NAME_30000"), Label(Find<UIDialog_InGame_PlayInfo_Farming>(), "_Label_IndunName"));
			// The ship's second part comes from its own bundle (Character/Ship.Android).
			Assert.Contains(rpg.TriggerManager._Ship.GameObject.GetComponentsInChildren<Transform>(), part => part.name == "Ship2");
			// The run lasts what the ready screen showed: the hour, cut by the deck's battle power.
			Assert.True(shown < 3600);
			Assert.InRange(LocalDBManager.DB_INDUN.FarmingInfo.ExpireTimeSec - shown, start, Now());
			// Finishing at once costs the price the summoner's dialog shows.
			int price = int.Parse(Label(Find<UIDialog_BattleDeck_Summoner>(), "_Label_FarmingCompletePrice"));
			Find<UIDialog_BattleDeck_Summoner>().OnButton_FarmingDirectComplete();
			Step();
			Assert.NotNull(Find<UIDialog_InGame_StageClear>());
			Assert.Equal(-1, LocalDBManager.DB_INDUN.FarmingInfo.DeckID);
			Assert.Equal(100 - price + NetDataContainer.GetData<S2C_Deck_Indun_Farming_Complete>(PacketType.Deck_Indun_Farming_Complete).RewardRuby, NetDataContainer.UserInfo.Ruby);
			Assert.Equal(BonusRow(30000), Cards());
			// The coin earned shows in the first reward slot as the gold item.
			Assert.Equal(ExcelData.Const.ID_UI_ITEM_COIN, Get<List<UIWidget_Slot_Item>>(Find<UIDialog_BattleDeck_StageClearBonus>(), "_ItemRewardList")[0]._DataItem.Id);

			// Again, and the hour runs out: the timed end pays without a price.
			LeaveForCamp();
			SpecialMap(30000);
			Find<UIDialog_InGame_IndunReady_Farming>().OnButton_StartGame();
			Step();
			Find<UIDialog_BattleDeck_Summoner>().OnButton_FarmingCompleteByTime();
			Step();
			Assert.Equal(0, LocalDBManager.DB_INDUN.FarmingInfo.DeckID);
			farming.ExpireTimeSec = LocalDBManager.DB_INDUN.FarmingInfo.ExpireTimeSec -= 3600;
			Find<UIDialog_BattleDeck_Summoner>().OnButton_FarmingCompleteByTime();
			Step();
			Assert.Equal(-1, LocalDBManager.DB_INDUN.FarmingInfo.DeckID);

			// A third run of eight hours (the fourth button), cancelled: back to camp with nothing paid.
			LeaveForCamp();
			SpecialMap(30000);
			Find<UIDialog_InGame_IndunReady_Farming>().OnButton_TimeSelect4();
			Find<UIDialog_InGame_IndunReady_Farming>().OnButton_StartGame();
			Step();
			Assert.Equal(4, LocalDBManager.DB_DECK.dataList[0].stageID);
			int coin = NetDataContainer.UserInfo.Coin;
			LeaveForCamp();
			Assert.Equal(-1, LocalDBManager.DB_INDUN.FarmingInfo.DeckID);
			Assert.Equal(coin, NetDataContainer.UserInfo.Coin);
			Assert.NotNull(Find<UIDialog_InGame_PlayInfo_Camp>());
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void HellMode_SpendsATicket_AndTheReadyScreenBuysTheDaysTicketsBackForRuby()
		{
			Lobby(1000);
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			UIDialog_InGame_IndunReady_Normal ready = Find<UIDialog_InGame_IndunReady_Normal>();
			ready.OnButton_HellMode();
			Assert.EndsWith("3/3", Label(ready, "_Label_ChancesLeft"));
			ready.OnButton_StartGame();
			Step();
			Assert.True(Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0).BattleInfo.createInfo.isHellMode);
			StageInfo hell = LocalDBManager.DB_INDUN.Find(1).stageHellInfoList[1];
			Assert.Equal(2, hell.RemainTicketCount);

			// The day's tickets played out: the ready screen offers the refill.
			LeaveForCamp();
			hell.RemainTicketCount = NetDataContainer.GetIndunInfo(1).GetStageInfo(1, true).RemainTicketCount = 0;
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			ready.OnButton_HellMode();
			Assert.EndsWith("0/3", Label(ready, "_Label_ChancesLeft"));
			ready.OnButton_BuyPlayCount();
			Step();
			Find<UIPopupDialog_BattleDeck_BuyPlayCount>().OnButton_Buy();
			Step();
			Assert.Equal(3, hell.RemainTicketCount);
			Assert.Equal(90, NetDataContainer.UserInfo.Ruby);
			Assert.EndsWith("3/3", Label(ready, "_Label_ChancesLeft"));
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void ItemWayToGet_OnTheReadyScreensReward_MovesTheDeckToTheStageThatDropsIt()
		{
			Lobby(100);
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			Find<UIDialog_InGame_IndunReady_Normal>().GetComponentsInChildren<UIWidget_Slot_Item>().First(slot => slot._DataItem != null && slot._DataItem.Id == 6001).OnButton_Selected();
			Step();
			UIWidget_ItemInfo_WayToGet way = Find<UIPopupDialog_ItemInfo>().GetComponentsInChildren<UIWidget_ItemInfo_WayToGet>().First(w => Get<ExcelData.Data_StageInfoBase>(w, "_DataStage").IndunId == 2);
			way.OnButton_Select();
			Step();
			Assert.Equal(2, LocalDBManager.DB_DECK.dataList[0].indunID);
			Assert.Null(Find<UIPopupDialog_ItemInfo>());
			Assert.Equal(2, Deck(0).IndunID);
			Assert.NotNull(Find<UIDialog_InGame_IndunReady_Normal>());
			Assert.Empty(_Exceptions);
		}

		[Fact]
		public void SupportTeam_PickedOnTheReadyScreen_JoinsTheStageStarted()
		{
			// A summoner at level 5 unlocks the second deck for free and moves hero 10003 there.
			Lobby(1000);
			Find<UIScreen_BattleDeck>().OnButtonSlot2();
			Step();
			Find<UIDialog_BattleDeck_BattleDeckUnlock>().OnButton_FreeUnlock();
			Step();
			UIEventCallback.EventCall(UIEvent.HeroSwitch, Deck(0), 2, 0);
			Step();
			UIEventCallback.EventCall(UIEvent.HeroSwitch, Deck(1), 0, 10003);
			Step();
			Find<UIScreen_BattleDeck>().OnButtonSlot1();
			Step();

			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			Step();
			UIDialog_InGame_IndunReady_Normal ready = Find<UIDialog_InGame_IndunReady_Normal>();
			ready.OnButton_Support();
			Step();
			Find<UIPopupDialog_BattleDeck_SelectSupportTeam>().GetComponentsInChildren<UIWidget_BattleDeck_SupportTeamInfo>().Single(team => team._DeckInfo != null).OnButton_Select();
			Step();
			Assert.Same(Deck(1), Get<DeckInfo>(ready, "_SupportMyTeamInfo"));
			ready.OnButton_StartGame();
			Step();
			Assert.Equal(new[] { 10003 }, Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0).BattleInfo.createInfo.supportTeamInfo.HeroList.Select(hero => hero.ID));
			Assert.Empty(_Exceptions);
		}
	}
}
