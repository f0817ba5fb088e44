/*
 * Drives the game through GameHost from a first run: the full tutorial to the lobby and camp, the
 * intro's notice, the network-error retry and the back key, the cheat, log and system-info
 * windows, and friend requests. The constructor sends every logged line into _Log. ReachLobby
 * subscribes OnReply only after the run, so _Replies holds just the server replies to the test's
 * own later actions. Results are checked in GameHost.Steps entries, in the saved LocalDBManager
 * tables and on the screen's NetDataContainer, often side by side. Private widget fields are read
 * by reflection through Field and Popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LocalDB;
using NetCommon;
using UI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// The first run's jobs as the host plays them: the tutorial with the nickname, the start dialog,
	/// the intro's edges (notice types, the network-error retry, the back key), the cheat, log and
	/// system-info windows, and the friend jobs that only code reaches.
	/// </summary>
	[Collection("Engine")]
	public class TutorialJobTests : HostTestBase
	{
		/// <summary>
		/// Every line the engine logs during the test, through the LogSink set in the constructor.
		/// </summary>
		readonly List<string> _Log = new List<string>();
		/// <summary>
		/// Server replies recorded from the end of ReachLobby on. The friend and quest checks
		/// expect exactly one reply per packet type here.
		/// </summary>
		readonly List<HTTP_S2C_PacketBase> _Replies = new List<HTTP_S2C_PacketBase>();

		public TutorialJobTests()
		{
			EngineHost.LogSink = _Log.Add;
		}

		void OnReply(PacketBase packet)
		{
			_Replies.Add(packet as HTTP_S2C_PacketBase);
		}

		// A first run to the lobby, through the tutorial; then the replies are recorded.
		void ReachLobby()
		{
			// A failed run reports the whole GameHost.Steps list as its message.
			Assert.True(GameHost.Run(new HostOptions { DataDir = _Data, MaxFrames = 1500 }), string.Join("\n", GameHost.Steps));
			// Subscribing only after the run keeps the tutorial's own replies out of _Replies, so
			// later Single calls see just the test's requests.
			NetReceiveCallback.AddReceiveCallback(OnReply);
		}

		static string Popup()
		{
			UIPopupDialog_System popup = Object.FindObjectOfType<UIPopupDialog_System>();
			if (popup == null)
				return null;
			Func<string, string> label = name => ((UILabel)typeof(UIPopupDialog_System).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup)).text;
			// The text is the title, a colon, then the message: the same shape Text builds from
			// the string table, so the two can be compared.
			return label("_Label_Title") + ": " + label("_Label_Message");
		}

		// Frames on the wall clock, while an HTTP request is under way (up to 10 s).
		static bool Until(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++)
			{
				EngineHost.Step();
				// Stepping alone would not wait for a real HTTP reply, so each frame also sleeps
				// 10 ms.
				System.Threading.Thread.Sleep(10);
			}
			return done();
		}

		// A system popup's title and message from the intro's string table.
		static string Text(string title, string message)
		{
			return UIScreen_Intro.GetString(title) + ": " + UIScreen_Intro.GetString(message);
		}

		static T Field<T>(object target, string name)
		{
			// Reads a private instance field by the target's runtime type. A wrong field name
			// throws instead of returning null.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		static int Count(string start)
		{
			return GameHost.Steps.Count(s => s.StartsWith(start));
		}

		[Fact]
		public void FirstRun_PlaysTheTutorialsSteps_EndsInCamp_AGuideCompletesItsQuest_AndABelowZeroStepShowsTheStartDialog()
		{
			ReachLobby();

			// Adding the enum to a string writes its member name for each defined step. So every
			// step up to, but not including, Step_Max must have logged a line.
			for (Contents_Tutorial.TutorialStep step = 0; step < Contents_Tutorial.TutorialStep.Step_Max; step++)
				Assert.Contains(GameHost.Steps, s => s.StartsWith("tutorial " + step + ":"));
			Assert.Contains("tutorial finished", GameHost.Steps);
			Assert.Equal("Summoner", NetDataContainer.UserInfo.NickName);
			Assert.Equal("Summoner", LocalDBManager.DB_USER.data.name);
			// The save records the finished tutorial as Step_Max itself.
			Assert.Equal((int)Contents_Tutorial.TutorialStep.Step_Max, LocalDBManager.DB_USER.data.TutorialStep);
			UIWidget_TutorialStepContents_SummonerNickname greeting = UIScreen_Popup.instance.FindChild<UIPopupDialog_Tutorial>().GetComponentsInChildren<UIWidget_TutorialStepContents_SummonerNickname>(true).Single();
			Assert.Contains("Summoner", Field<UILabel>(greeting, "_Message").text);
			// Heroes joined deck 0, one summoned; five tutorial battles played to their success,
			// the heroes hurt, two heals accepted; the enchant and the research done.
			Assert.Equal(new[] { "hero 10002 joined deck 0 at slot 1", "hero 10003 summoned", "hero 10003 joined deck 0 at slot 2" },
				GameHost.Steps.Where(s => s.Contains(" joined deck ") || s.EndsWith(" summoned")));
			Assert.Equal(new[] { 10001, 10002, 10003, 0 }, LocalDBManager.DB_DECK.dataList[0].heros);
			Assert.Equal(5, Count("battle: dungeon 80000 stage 1 started"));
			Assert.Equal(5, Count("battle: result Success"));
			Assert.Equal(2, GameHost.Steps.Count(s => s.StartsWith("hero 1000") && s.Contains(" healed to HP ")));
			Assert.DoesNotContain(GameHost.Steps, s => s.Contains(" refused: "));
			// The last battle's summoner level-up heals them, on screen and in the save alike.
			Assert.All(new[] { 10001, 10002, 10003 }, id => Assert.Equal(NetDataContainer.GetHeroInfo(id).HP, LocalDBManager.DB_HERO.Find(id).hp));
			Assert.Equal(1, LocalDBManager.DB_HERO.Find(10003).equipList[5001].enchant);
			Assert.True(LocalDBManager.DB_TACTIC.dataList[2002].lvUpCompleteTimeSec > 0);

			// Deck 0 is in its camp, and a stage starts from it at once.
			InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(0);
			Assert.True(rpg.BattleInfo.createInfo.isCampMode);
			Assert.Equal(1, LocalDBManager.DB_DECK.dataList[0].indunID);
			Find<UIDialog_InGame_PlayInfo_Camp>().OnButton_StartCurrent();
			EngineHost.Step(5);
			Find<UIDialog_InGame_IndunReady_Normal>().OnButton_StartGame();
			EngineHost.Step(5);
			Assert.Equal(ErrorCode.Success, _Replies.Single(r => r.packetType == PacketType.Deck_Indun_Stage_Start).ErrorCodeEnum);
			Assert.False(rpg.BattleInfo.createInfo.isCampMode);

			// The treasure guide (quest 4001, open from the start) opens with the treasure tab from
			// summoner level 3 (the cheat's exp), and runs to its quest's completion.
			GameApplication app = Object.FindObjectOfType<GameApplication>();
			Prefabs.Set(app, "_CheatEnable", true);
			app.SetVisibleCheat(true);
			Assert.True(GameHost.Press("SummonerExpUp"));
			UIScreen_Lobby.instance.OnButtonTresure();
			EngineHost.Step(5);
			Assert.Equal(4001, Find<UIWidget_GuideStep>()._QuestID);
			Assert.True(GameHost.Press("OnButton_Process"));
			EngineHost.Step(5);
			Assert.Equal(ErrorCode.Success, _Replies.Single(r => r.packetType == PacketType.Quest_Complete).ErrorCodeEnum);
			Assert.Contains(4001, LocalDBManager.DB_QUEST.completeList);
			Assert.True(NetDataContainer.UserInfo.Quest_List.IsComplete(4001));
			Assert.Null(Find<UIPopupDialog_Guide>());

			// A step below zero (the account before the tutorial) opens the start dialog; Start goes on.
			LocalDBManager.DB_USER.data.TutorialStep = -1;
			// Both stores are saved before the restart, so the new run loads the step of -1.
			LocalDBManager.Save();
			PlayerPrefs.Save();
			Assert.True(GameHost.Run(new HostOptions { DataDir = _Data, MaxFrames = 900 }), string.Join("\n", GameHost.Steps));
			Assert.Contains("start dialog", GameHost.Steps);
			Assert.Contains("press OnButton_Start: True", GameHost.Steps);
		}

		[Fact]
		public void Notice_OfType1_QuitsAfterOk_InsteadOfConnecting()
		{
			// The notification file is written into the assets directory that this run then reads
			// as its AssetsDir.
			string assets = CopyAssets();
			HostOptions options = new HostOptions { DataDir = Path.Combine(_Data, "data"), MaxFrames = 60 };
			// The first line is the notice type, and the next two are the title and the message
			// that the popup shows.
			File.WriteAllText(Path.Combine(assets, "Development", "Android", "notification.txt"), "01\nMaintenance\nBack soon\n");
			options.AssetsDir = assets;

			// Run returns false here because the notice's OK quits the app before it connects.
			Assert.False(GameHost.Run(options));

			Assert.Contains("popup \"Maintenance: Back soon\" answered OK: True", GameHost.Steps);
			Assert.Contains("[log] [Application.Quit]", _Log);
			Assert.DoesNotContain("session connected", GameHost.Steps);
		}

		[Fact]
		public void SessionFailure_OffersRetry_AndRetryConnectsOnceTheServerIsUp()
		{
			// Binding port 0 picks a free loopback port. Stopping the listener leaves nothing on
			// that port, so the first session attempt fails.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			GameHost.Start(new HostOptions { DataDir = _Data, ServerURL = "http://127.0.0.1:" + port + "/" });
			Assert.True(EngineHost.RunUntil(() => Popup() != null, 30));
			GameHost.Press("OnButton_OK");	// the notice

			// The failure must end in the network-error popup. If it does not, the assert's
			// message is whatever popup text is showing.
			Assert.True(Until(() => Popup() == Text("IDS_NETWORKERROR_04", "IDS_NETWORKERROR_01")), Popup());
			using (GameServer server = GameServer.Start(port))
			{
				// OK on the error popup is the retry, which must now reach the running server.
				Assert.True(GameHost.Press("OnButton_OK"));
				Assert.True(Until(() => GameHost.Steps.Contains("session connected")), string.Join("\n", GameHost.Steps));
			}
		}

		[Fact]
		public void Intro_BackKeyAsksToQuit_AndTheLogAndSystemInfoWindowsRun()
		{
			GameHost.Start(new HostOptions { DataDir = _Data });
			Assert.True(EngineHost.RunUntil(() => Popup() != null, 30));
			GameHost.Press("OnButton_OK");	// the notice
			EngineHost.Step(3);

			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Step();
			Assert.Equal(Text("IDS_ExitApp_title_1", "IDS_ExitApp_Text_1"), Popup());
			GameHost.Press("OnButton_OK");
			Assert.Contains("[log] [Application.Quit]", _Log);

			GameApplication app = Utility.Singleton<GameApplication>.Instance;
			app.SetVisibleLogWindow(true);
			app.SetVisibleSystemInfo(true);
			Debug.Log("line for the log window");
			// The log window's manager keeps each Debug.Log line until its Clear button empties
			// the list.
			Assert.Contains(UnityLibrary.Log.UnityLogManager.Instance.Lines, l => l.text == "line for the log window");
			EngineHost.PressGuiButton("Clear");
			EngineHost.Step();
			Assert.DoesNotContain(UnityLibrary.Log.UnityLogManager.Instance.Lines, l => l.text == "line for the log window");
			EngineHost.Step(40);
			// After 40 frames, the viewer's FPS should match the host's 30 steps a second, with
			// one frame of slack.
			Assert.InRange(app.GetComponent<Utility.SystemInfoViwer>().FPS, 29, 30);
		}

		[Fact]
		public void Lobby_BackKeyCancelOpensTheCheatWindow_WhoseButtonsEditTheLocalData()
		{
			ReachLobby();
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Step();
			Assert.Equal(Text("IDS_ExitApp_title_1", "IDS_ExitApp_Text_1"), Popup());
			// Cancel keeps the app running and adds the GameCheatViwer to it.
			GameHost.Press("OnButton_Cancel");
			Assert.NotNull(Utility.Singleton<GameApplication>.Instance.GetComponent<Utility.GameCheatViwer>());

			// Three frames after each button let its request and reply land before the checks.
			Action<string> press = label => { EngineHost.PressGuiButton(label); EngineHost.Step(3); };
			int coin = LocalDBManager.DB_USER.data.coin, exp = NetDataContainer.UserInfo.Exp;
			press("돈 상승");
			// The first button's effect must reach both the save and the screen's user info.
			Assert.Equal(coin + 1000, LocalDBManager.DB_USER.data.coin);
			Assert.Equal(coin + 1000, NetDataContainer.UserInfo.Coin);
			press("소환사 EXP1000 상승");
			Assert.Equal(exp + 1000, NetDataContainer.UserInfo.Exp);
			press("인던 티켓 충전");
			// The ticket button must leave every normal stage of every dungeon at 5 tickets.
			Assert.All(LocalDBManager.DB_INDUN.dataList.Values.SelectMany(i => i.stageInfoList.Values), s => Assert.Equal(5, s.RemainTicketCount));
			press("현재스테이지 완료");
			// The last button ends the current stage through a real Deck_Indun_Stage_Complete
			// request.
			Assert.Contains(_Replies, r => r.packetType == PacketType.Deck_Indun_Stage_Complete);
		}

		[Fact]
		public void Friends_FindAcceptGiftRemove_RunToTheOfflineServersRefusal()
		{
			ReachLobby();
			UIScreen_Popup.Show<UIPopupDialog_FriendFind>("UIPopupDialog_FriendFind", false, null);
			UIPopupDialog_FriendFind find = Object.FindObjectOfType<UIPopupDialog_FriendFind>();
			// The input is a private field, so the nickname is set through it before the request.
			Field<UIInput>(find, "_InputName").value = "Rival";
			Assert.True(GameHost.Press("OnButton_FindRequest"));
			EngineHost.Step(3);
			Assert.False(find.gameObject.activeSelf);

			UIPopupDialog_Friend popup = null;
			// The callback captures the dialog and fills it. The next line needs the callback to
			// have run before Show returns.
			UIScreen_Popup.Show<UIPopupDialog_Friend>("UIPopupDialog_Friend", false, dlg => { popup = dlg; dlg.InitInfo(); });
			UIWidget_FriendInfo friend = Field<UIWidget_FriendInfo>(popup, "_Prefab_TeamInfo");
			// The dialog's own template widget is set up as an incoming request from uid 7, then
			// sends all three friend actions.
			friend.InitByFriendInfo(popup, new FriendInfo { FriendUID = 7, NickName = "Rival" }, UIWidget_FriendInfo.Mode.Button_RecvRequestCommit);
			friend.OnButton_RequestSummit();
			friend.OnButton_Gift();
			friend.OnButton_Remove();
			EngineHost.Step(5);

			// Each friend packet must have exactly one reply: the add request is refused for its
			// nickname, and the other three with Friend_Invalid.
			Assert.Equal(ErrorCode.Friend_Invalid_Nickname, _Replies.Single(r => r.packetType == PacketType.Friend_AddRequest).ErrorCodeEnum);
			foreach (PacketType type in new[] { PacketType.Friend_AddSummit, PacketType.Friend_SendGift, PacketType.Friend_Remove })
				Assert.Equal(ErrorCode.Friend_Invalid, _Replies.Single(r => r.packetType == type).ErrorCodeEnum);
		}
	}
}
