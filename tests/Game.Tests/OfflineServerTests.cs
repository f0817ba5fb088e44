/*
 * Drives the offline game server through a NetManager set to FAKE, with each test checking the
 * replies and the local DB afterwards. The constructor gives every test a fresh temporary
 * persistent path and a reset engine, then logs in; Dispose undoes the same steps in reverse. Each
 * request goes through Request, which sends, steps the engine until OnReceive has stored a new
 * packet, and returns that newest packet as the expected reply type. Tests share static state
 * (NetManager delegates, LocalDBManager DBs, EngineHost), so the class sits in the "Engine"
 * collection and restores the persistent path when it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LocalDB;
using NetCommon;
using NetCommon.Client;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The offline game server (LocalLogic_Game): requests sent as the Contents_* controllers send
	/// them, through NetManager set to FAKE, answered from the local DB and the tables of assets/.
	/// </summary>
	[Collection("Engine")]
	public class OfflineServerTests : IDisposable
	{
		/// <summary>
		/// The path in use before the test, put back by Dispose so later tests see the original
		/// location.
		/// </summary>
		readonly string _OldPath = EngineHost.PersistentDataPath;
		/// <summary>
		/// A unique folder per instance, so saved DB and PlayerPrefs data from one test never reach
		/// another.
		/// </summary>
		readonly string _Path = Path.Combine(Path.GetTempPath(), "OfflineServerTests_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Every packet the receive callback sees, in arrival order; Request reads only the entries
		/// added after its send.
		/// </summary>
		readonly List<PacketBase> _Received = new List<PacketBase>();
		NetManager _Net;

		/// <summary>
		/// The order matters: the persistent path is set before the engine reset and the login, so
		/// the local DB is loaded from the empty folder and a new account is made.
		/// </summary>
		public OfflineServerTests()
		{
			Directory.CreateDirectory(_Path);
			EngineHost.PersistentDataPath = _Path;
			EngineHost.Reset();
			// The static delegates are cleared so handlers set by an earlier test do not run here.
			NetManager._Delegate_OnSend = null;
			NetManager._Delegate_OnReceive = null;
			NetManager._Delegate_OnReceiveError = null;
			NetReceiveCallback.AddReceiveCallback(OnReceive);
			// Loads the tables that the offline server reads for prices, rewards and start values.
			TableAssets.LoadDataManager();
			Login();
		}

		public void Dispose()
		{
			// The callback is removed before the engine reset so later tests do not append to this
			// instance's list.
			NetReceiveCallback.RemoveReceiveCallback(OnReceive);
			EngineHost.Reset();
			EngineHost.PersistentDataPath = _OldPath;
			// Deleted recursively, taking the saved PlayerPrefs data with it.
			Directory.Delete(_Path, true);
		}

		void OnReceive(PacketBase packet)
		{
			_Received.Add(packet);
		}

		// A fresh run of the program: the NetManager prefab in FAKE, then the intro's requests
		// (ConnectSession loads the local DB from PlayerPrefs).
		void Login()
		{
			// A prefab with one Session server entry whose sender is FAKE, so sends are answered
			// locally instead of over HTTP.
			GameObject prefab = EngineHost.BuildPrefab("NetManager", typeof(NetManager));
			prefab.GetComponent<NetManager>()._ServerInfoList.Add(new HttpConnectServerInfo { serverType = ServerType.Session, senderType = SenderType.FAKE });
			_Net = UnityEngine.Object.Instantiate(prefab).GetComponent<NetManager>();
			Request<S2C_ConnectSession>(() => _Net.SendToSession(new C2S_ConnectSession()));
			// On a fresh folder the login fails and an account is created; after the restart in
			// State_SurvivesARestartOfTheProgram the saved account logs in and no account is
			// created.
			if (Request<S2C_Account_Login>(() => _Net.SendToAuth(new C2S_Account_Login())).ErrorCodeEnum != ErrorCode.Success)
				Request<S2C_Account_Create>(() => _Net.SendToAuth(new C2S_Account_Create()));
			Request<S2C_ConnectGame>(() => _Net.SendToAuth(new C2S_ConnectGame()));
		}

		/// <summary>
		/// Sends one request and returns its reply, failing the test if no packet arrives within
		/// the limit of 3 passed to RunUntil or if the newest packet is not a T.
		/// </summary>
		T Request<T>(Action send) where T : HTTP_S2C_PacketBase
		{
			// The count is read before the send, so a reply added during send() itself still
			// counts as new.
			int count = _Received.Count;
			send();
			Assert.True(EngineHost.RunUntil(() => _Received.Count > count, 3));
			return Assert.IsType<T>(_Received[_Received.Count - 1]);
		}

		T Game<T>(HTTP_C2S_GamePacket packet) where T : HTTP_S2C_PacketBase
		{
			return Request<T>(() => _Net.SendToGame(packet));
		}

		/// <summary>
		/// Sums the counts of every stack with the id, so stacks of 3 and 5 of item 1001 give 8; an
		/// absent id gives 0.
		/// </summary>
		static int ItemCount(Item_InfoList items, int id)
		{
			int count = 0;
			foreach (ItemInfo item in items.InfoList)
				if (item.ID == id)
					count += item.Count;
			return count;
		}

		/// <summary>
		/// Sums the counts of all stacks, whatever the id; the reward tests compare this total
		/// before and after.
		/// </summary>
		static int TotalItems(Item_InfoList items)
		{
			int count = 0;
			foreach (ItemInfo item in items.InfoList)
				count += item.Count;
			return count;
		}

		[Fact]
		public void NewAccount_InitializeLoading_ReturnsTheStartSetting()
		{
			S2C_InitializeLoading state = Game<S2C_InitializeLoading>(new C2S_InitializeLoading());

			Assert.Equal(ErrorCode.Success, state.ErrorCodeEnum);
			Assert.Equal(PacketType.InitializeLoading, state.packetType);
			// The start setting of a new account: 5000 coin, 100 ruby, 5 normal and 1 advanced
			// hammer, and 21 HP.
			Assert.Equal(new[] { 5000, 100, 5, 1, 21 }, new[] { state.Coin, state.Ruby, state.NormalHammer, state.AdvancedHammer, state.HpCount });
			// The tutorial adds 10002 to the deck and summons 10003 from its fragments.
			Assert.Equal(new[] { 10001, 10002 }, state.Hero_InfoList.HeroList.ConvertAll(h => h.ID));
			Assert.All(state.Hero_InfoList.HeroList, h => Assert.True(h.HP > 0 && h.LV == 1));
			DeckInfo deck = Assert.Single(state.Deck_InfoList.DeckInfoList);
			// Only slot 0 holds a hero; a 0 in a slot is read here as an empty slot.
			Assert.Equal(new[] { 10001, 0, 0, 0 }, deck.HeroIdList);
			Assert.Equal(20, ItemCount(state.Item_InfoList, 1003));
			Assert.Equal(1, deck.IndunID);
			Assert.Equal(new[] { 2001, 2002, 0, 0 }, state.Tactic_InfoList.SlotList);
			Assert.Equal(5 + 3, ItemCount(state.Item_InfoList, 1001));	// and the first day's attendance, package 10003
			Assert.Equal(new[] { 2001, 4001, 3001 }, state.Quest_List.InfoList.ConvertAll(q => q.ID));
			Assert.Equal(3, state.Treasure_Info.FreeNormalTreasureCount);
		}

		[Fact]
		public void HeroLevelUp_PaysItsLvUpPrice_AndIsRefusedWhenCoinIsShort()
		{
			S2C_Hero_LevelUp up = Game<S2C_Hero_LevelUp>(new C2S_Hero_LevelUp { HeroID = 10001 });
			Assert.Equal(ErrorCode.Success, up.ErrorCodeEnum);
			// Level 1 to 2 pays Price[0], 100 coin, leaving 4900.
			Assert.Equal(2, up.Lv);
			Assert.Equal(5000 - 100, up.Coin);	// Data_LvUpPrice 1, Price[0]
			Assert.Equal(1, up.Daily_HeroLevelUp);

			LocalDBManager.DB_USER.data.coin = 199;	// Price[1] is 200
			S2C_Hero_LevelUp refused = Game<S2C_Hero_LevelUp>(new C2S_Hero_LevelUp { HeroID = 10001 });
			Assert.Equal(ErrorCode.NotEnough_Coin, refused.ErrorCodeEnum);
			// The refused request must leave both the hero's level and the coin unchanged in the
			// DB.
			Assert.Equal(2, LocalDBManager.DB_HERO.Find(10001).lv);
			Assert.Equal(199, LocalDBManager.DB_USER.data.coin);
		}

		[Fact]
		public void Stage_StartWaveAndComplete_PayTheRewards()
		{
			S2C_Deck_Indun_Stage_Start start = Game<S2C_Deck_Indun_Stage_Start>(new C2S_Deck_Indun_Stage_Start { DeckID = 0, IndunID = 1, StageID = 1, SupportDeckID = -1 });
			Assert.Equal(ErrorCode.Success, start.ErrorCodeEnum);
			Assert.Equal(1, start.TotalStagePlayCount);

			Assert.Equal(ErrorCode.Success, Game<S2C_Deck_Indun_Wave_Start>(new C2S_Deck_Indun_Wave_Start { DeckID = 0, IndunID = 1, StageID = 1, Wave = 2 }).ErrorCodeEnum);
			// The item total is taken after the wave start and before the wave completes, so the
			// later sum counts only the wave and stage rewards.
			int items = TotalItems(Game<S2C_InitializeLoading>(new C2S_InitializeLoading()).Item_InfoList);
			// Wave 2 of stage 1-1 pays its 30 coin at 100 percent, and its items with its own reply.
			S2C_Deck_Indun_Wave_Complete wave = Game<S2C_Deck_Indun_Wave_Complete>(new C2S_Deck_Indun_Wave_Complete { DeckID = 0, IndunID = 1, StageID = 1, Wave = 2, HeroHp = new int[4] });
			// 5000 + 30 from the wave.
			Assert.Equal(5030, wave.Coin);

			S2C_Deck_Indun_Stage_Complete done = Game<S2C_Deck_Indun_Stage_Complete>(new C2S_Deck_Indun_Stage_Complete { DeckID = 0, IndunID = 1, StageID = 1, IndunResultType = StageResultType.Success, HeroHp = new[] { 50, 0, 0, 0 } });
			Assert.Equal(ErrorCode.Success, done.ErrorCodeEnum);
			Assert.Equal(20, done.SummonerExp);
			Assert.Equal(1, done.TotalStageClearCount);

			S2C_InitializeLoading state = Game<S2C_InitializeLoading>(new C2S_InitializeLoading());
			// Expected total = items before + wave reward counts + stage reward counts; an extra
			// or missing grant breaks the equality.
			Assert.Equal(items + wave.RewardItemList.ConvertAll(i => i.Count).Sum() + done.RewardItemList.ConvertAll(i => i.Count).Sum(), TotalItems(state.Item_InfoList));
			Assert.Equal(50, state.Hero_InfoList.Find(10001).HP);
			Assert.Equal(1, state.Indun_InfoList.Find(1).GetStageInfo(1, false).TotalStageClearCount);
			// The clear counter of the server's helpers keeps a hell clear apart.
			CustomFunctions.AddStageClarCount(1, 1, true);
			// After the helper is called with true, the hell list shows one clear and the normal
			// list keeps its one clear from the stage complete.
			Assert.Equal(1, LocalDBManager.DB_INDUN.Find(1).stageHellInfoList[1].TotalStageClearCount);
			Assert.Equal(1, LocalDBManager.DB_INDUN.Find(1).stageInfoList[1].TotalStageClearCount);

			// A stage the deck is not playing cannot be completed.
			Assert.Equal(ErrorCode.Deck_Dungeon_History_Invalid, Game<S2C_Deck_Indun_Stage_Complete>(new C2S_Deck_Indun_Stage_Complete { DeckID = 0, IndunID = 1, StageID = 2, IndunResultType = StageResultType.Success }).ErrorCodeEnum);
		}

		[Fact]
		public void Quest_CompletesOnce_PaysItsReward_AndOpensTheNextQuest()
		{
			S2C_Quest_Complete done = Game<S2C_Quest_Complete>(new C2S_Quest_Complete { Id = 2001 });
			Assert.Equal(ErrorCode.Success, done.ErrorCodeEnum);
			// Quest 2001 pays 100 coin (5000 to 5100) and 20 ruby (100 to 120).
			Assert.Equal(new[] { 5100, 120 }, new[] { done.Coin, done.Ruby });
			Assert.Equal(2002, Assert.Single(done.NewQuestIDList).ID);

			Assert.Equal(ErrorCode.Quest_Already_Complete, Game<S2C_Quest_Complete>(new C2S_Quest_Complete { Id = 2001 }).ErrorCodeEnum);
			S2C_InitializeLoading state = Game<S2C_InitializeLoading>(new C2S_InitializeLoading());
			Assert.Equal(5100, state.Coin);
			// The quest also gives 50 summoner exp to the new account, which starts at 0.
			Assert.Equal(50, state.Exp);
			Assert.Contains(2001, state.Quest_List.CompleteList);
		}

		[Fact]
		public void TreasureGamble_SpendsItsPrice_AndAddsTheItems()
		{
			int before = TotalItems(Game<S2C_InitializeLoading>(new C2S_InitializeLoading()).Item_InfoList);
			S2C_Treasure_FirstGamble gamble = Game<S2C_Treasure_FirstGamble>(new C2S_Treasure_FirstGamble { TreasureId = 2 });
			Assert.Equal(ErrorCode.Success, gamble.ErrorCodeEnum);
			// Treasure 2 costs 1000 coin.
			Assert.Equal(5000 - 1000, gamble.Coin);
			List<ItemInfo> items = gamble.RewardItemList;
			if (gamble.IsDoubleChance)	// the items wait for the player's choice
				items = Game<S2C_Treasure_FirstConfirm>(new C2S_Treasure_FirstConfirm { TreasureID = 2 }).RewardItemList;

			ItemInfo item = Assert.Single(items);
			Assert.Equal(before + item.Count, TotalItems(Game<S2C_InitializeLoading>(new C2S_InitializeLoading()).Item_InfoList));

			// The free treasure waits for its cool time after use.
			Assert.Equal(ErrorCode.Success, Game<S2C_Treasure_FirstGamble>(new C2S_Treasure_FirstGamble { TreasureId = 1 }).ErrorCodeEnum);
			// The stored TreasureId is cleared between the two free gambles; the second one is
			// then expected to be refused with the cool-time error.
			LocalDBManager.DB_ITEM.Treasure_Info.TreasureId = 0;
			Assert.Equal(ErrorCode.Treasure_Free_Progress_CoolTime, Game<S2C_Treasure_FirstGamble>(new C2S_Treasure_FirstGamble { TreasureId = 1 }).ErrorCodeEnum);
		}

		[Fact]
		public void ItemSell_PaysTheResellPrice_AndLowersTheStack()
		{
			ItemInfo stack = Game<S2C_InitializeLoading>(new C2S_InitializeLoading()).Item_InfoList.InfoList.Find(i => i.ID == 6001);
			// The count is read before the sale because the same object is updated from the reply.
			int count = stack.Count;	// the client's copy, which NetDataContainer updates from the reply

			S2C_Item_Sell sold = Game<S2C_Item_Sell>(new C2S_Item_Sell { SN = stack.SN, ItemID = 6001, ItemCount = 1 });
			Assert.Equal(ErrorCode.Success, sold.ErrorCodeEnum);
			// One item 6001 resells for 20 coin.
			Assert.Equal(5000 + 20, sold.Coin);
			Assert.Equal(count - 1, sold.Info.Count);
			// Only count - 1 remain after the sale, so asking to sell count of them is refused.
			Assert.Equal(ErrorCode.Item_Invalid, Game<S2C_Item_Sell>(new C2S_Item_Sell { SN = stack.SN, ItemID = 6001, ItemCount = count }).ErrorCodeEnum);
		}

		[Fact]
		public void Arena_FindRivalPlayAndComplete_PaysCoinAndRecordsHistory_AndPlaysOnlyWithTriesLeft()
		{
			// Lobby, then the arena dialog.
			Game<S2C_InitializeLoading>(new C2S_InitializeLoading());
			S2C_Arena_Info info = Game<S2C_Arena_Info>(new C2S_Arena_Info());
			Assert.Equal(new[] { 101, 5 }, new[] { info.Rank, info.RemainTryCount });	// a new player is last, with the daily tries
			S2C_Arena_RivalList rivals = Game<S2C_Arena_RivalList>(new C2S_Arena_RivalList());
			Assert.Equal(3, rivals.InfoList.Count);	// drawn from the ten ranks above
			ArenaRivalInfo rival = rivals.InfoList[0];

			S2C_Arena_Play play = Game<S2C_Arena_Play>(new C2S_Arena_Play { DeckID = 0, SN = rival.SN });
			Assert.Equal(ErrorCode.Success, play.ErrorCodeEnum);
			Assert.Equal(rival.SN, play.OpponentSN);
			Assert.Equal(new[] { 10001, 10002 }, play.InfoList.ConvertAll(h => h.ID).OrderBy(id => id));	// the heroes not hidden
			Assert.All(play.InfoList, h => Assert.True(h.HP > 0));

			S2C_Arena_Complete done = Game<S2C_Arena_Complete>(new C2S_Arena_Complete { DeckID = 0, SN = rival.SN, IsWin = true, AliveCountAlly = 2, HeroHp = new[] { 50, 50, 50, 0 } });
			Assert.Equal(ErrorCode.Success, done.ErrorCodeEnum);
			// StageInfo_Arena: RewardCoin_Base 100 + RewardCoin_Arg1 10 a rival level, RewardCoin_Devision[0] 100 percent for a win.
			Assert.Equal(100 + 10 * play.InfoList[0].LV, done.CoinGetWinner);
			Assert.Equal(5000 + done.CoinGetWinner, done.Coin);
			ArenaHistoryInfo row = Assert.Single(Game<S2C_Arena_History>(new C2S_Arena_History()).InfoList);
			Assert.True(row.IsWin);
			Assert.Equal(rival.SN, row.SN);
			Assert.Equal(101 - rival.Rank, row.RankDelta);
			Assert.Equal(rival.Rank, Game<S2C_Arena_Info>(new C2S_Arena_Info()).Rank);

			// The cool time, then the lack of tries, refuse a play; ruby ends the one and buys the other.
			Assert.Equal(ErrorCode.Arean_Enter_Restrict, Game<S2C_Arena_Play>(new C2S_Arena_Play { DeckID = 0, SN = rival.SN }).ErrorCodeEnum);
			// Ending the cool time costs 10 ruby, 100 to 90.
			Assert.Equal(100 - 10, Game<S2C_Arena_RemoveCool>(new C2S_Arena_RemoveCool()).Ruby);
			// Marks all five daily tries as used, so the next play is refused for lack of tries.
			LocalDBManager.DB_INDUN.ArenaDailyPlayCount = 5;
			Assert.Equal(ErrorCode.Arean_Enter_Restrict, Game<S2C_Arena_Play>(new C2S_Arena_Play { DeckID = 0, SN = rival.SN }).ErrorCodeEnum);
			S2C_Arena_BuyPlayCount bought = Game<S2C_Arena_BuyPlayCount>(new C2S_Arena_BuyPlayCount());
			// One try bought for 10 more ruby: 90 to 80.
			Assert.Equal(new[] { 1, 90 - 10 }, new[] { bought.ArenaPlayRemainCount, bought.Ruby });
			Assert.Equal(ErrorCode.Success, Game<S2C_Arena_Play>(new C2S_Arena_Play { DeckID = 0, SN = rival.SN }).ErrorCodeEnum);
		}

		[Fact]
		public void EventReview_RewardComesByMail_AndIsAcceptedOnce()
		{
			Game<S2C_InitializeLoading>(new C2S_InitializeLoading());	// the client's state that the replies update
			// Sets the summoner's exp to that of the level-5 row before the review event is sent.
			LocalDBManager.DB_USER.data.exp = ExcelData.DataManager.Data_LvUpSummoner.Find(5).Exp;
			Assert.Equal(ErrorCode.Success, Game<S2C_Event_Review>(new C2S_Event_Review()).ErrorCodeEnum);
			MailInfo mail = Assert.Single(Game<S2C_Mail_List>(new C2S_Mail_List()).InfoList);
			Assert.Equal(30, mail.Ruby);	// Config_Price ReviewEvent_Reward

			S2C_Mail_AcceptGift gift = Game<S2C_Mail_AcceptGift>(new C2S_Mail_AcceptGift { SN = mail.SN });
			// The mail's 30 ruby are added to the starting 100.
			Assert.Equal(100 + 30, gift.Ruby);
			Assert.Empty(Game<S2C_Mail_List>(new C2S_Mail_List()).InfoList);
			// The accepted mail has left the list, so its SN is no longer valid.
			Assert.Equal(ErrorCode.Mail_Invalid, Game<S2C_Mail_AcceptGift>(new C2S_Mail_AcceptGift { SN = mail.SN }).ErrorCodeEnum);
		}

		[Fact]
		public void State_SurvivesARestartOfTheProgram()
		{
			Game<S2C_Hero_LevelUp>(new C2S_Hero_LevelUp { HeroID = 10002 });
			Game<S2C_Quest_Complete>(new C2S_Quest_Complete { Id = 2001 });

			// Everything in memory is gone; only the PlayerPrefs file under the persistent path remains.
			EngineHost.Reset();
			// Only these three DBs are replaced; ConnectSession in Login fills them again from the
			// saved PlayerPrefs data.
			LocalDBManager.DB_USER = new DB_USER();
			LocalDBManager.DB_HERO = new DB_HERO();
			LocalDBManager.DB_QUEST = new DB_QUEST();
			Login();

			S2C_InitializeLoading state = Game<S2C_InitializeLoading>(new C2S_InitializeLoading());
			Assert.Equal(2, state.Hero_InfoList.Find(10002).LV);
			// 5000 - 100 for the level-up, + 100 from quest 2001, so the saved coin is back at
			// 5000.
			Assert.Equal(5000 - 100 + 100, state.Coin);
			Assert.Contains(2001, state.Quest_List.CompleteList);
		}
	}
}
