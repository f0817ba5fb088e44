/*
 * Debug window drawn with Unity's immediate-mode GUI, shown only while a game manager with a
 * visible RPG player and session server info exist. When the session sender is FAKE, the panel
 * edits client state directly: it writes matching values into LocalDB and NetDataContainer, saves,
 * and raises UI refresh events. Otherwise most buttons send a C2S_Cheat packet with a subtype for
 * the game server to apply. Both panels share the battle-unit kill helpers and the game-speed
 * control. Because the GUI is rebuilt on every OnGUI pass, text input, scroll position, window
 * rectangle and time scale live in fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
	public class GameCheatViwer : MonoBehaviour
	{
		/// <summary>
		/// Draws nothing when any prerequisite is missing; the window rectangle returned by
		/// GUI.Window is stored back so a dragged position carries over to the next pass.
		/// </summary>
		private void OnGUI()
		{
			if (!Singleton<InGame.GameManagerInterface>.IsExist())
			{
				return;
			}
			InGame.RPG_Player rpgvisible = Singleton<InGame.GameManagerInterface>.Instance.GetRPGVisible();
			if (null == rpgvisible)
			{
				return;
			}
			string windowName = "Game Cheat";
			GUI.ScreenMatrix(480, 800);
			UnityEngine.GUI.BringWindowToFront(base.gameObject.GetHashCode());
			NetCommon.Client.HttpConnectServerInfo serverInfo = Singleton<NetCommon.Client.NetManager>.Instance.GetServerInfo(NetCommon.ServerType.Session);
			if (serverInfo == null)
			{
				return;
			}
			// The sender type picks which draw callback fills the same window id and rectangle.
			if (serverInfo.senderType == NetCommon.SenderType.FAKE)
			{
				this._WindowRect = UnityEngine.GUI.Window(base.GetHashCode(), this._WindowRect, new UnityEngine.GUI.WindowFunction(this.CheatLocalDrawWindow), windowName);
				return;
			}
			this._WindowRect = UnityEngine.GUI.Window(base.GetHashCode(), this._WindowRect, new UnityEngine.GUI.WindowFunction(this.CheatRealDrawWindow), windowName);
		}

		/// <summary>
		/// The typed text is parsed only on click and only when non-empty; it must be plain digits
		/// for int.Parse to succeed.
		/// </summary>
		private void ExpSetting()
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label("EXP 세팅:", new GUILayoutOption[0]);
			this.exp = GUILayout.TextField(this.exp, new GUILayoutOption[0]);
			if (GUILayout.Button("변경", new GUILayoutOption[0]) && !string.IsNullOrEmpty(this.exp))
			{
				int exp = int.Parse(this.exp);
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_SetUserExp, exp);
			}
			GUILayout.EndHorizontal();
			if (GUILayout.Button("Exp추가", new GUILayoutOption[0]))
			{
				// Sends Exp 0; only the set-exp subtype carries the typed number.
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AddUserExp, 0);
			}
		}

		/// <summary>
		/// Real-server panel: only the three kill buttons act on local battle units, and the rest
		/// send packets. IMGUI Button returns true only on the pass that handles the click, so each
		/// press sends once.
		/// </summary>
		public void CheatRealDrawWindow(int windowId)
		{
			InGame.RPG_Player rpgvisible = Singleton<InGame.GameManagerInterface>.Instance.GetRPGVisible();
			GUI.ScreenMatrix(480, 800);
			this.scroll = GUILayout.BeginScrollView(this.scroll, new GUILayoutOption[0]);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			this.GameSpeed();
			if (GUILayout.Button("몬스터 다 죽이기", new GUILayoutOption[0]))
			{
				this.KillMonsterAll(rpgvisible);
			}
			if (GUILayout.Button("히어로 다 죽이기", new GUILayoutOption[0]))
			{
				this.KillHeroAll(rpgvisible);
			}
			if (GUILayout.Button("맨앞 히어로 죽이기", new GUILayoutOption[0]))
			{
				this.KillHeroFirst(rpgvisible);
			}
			this.ExpSetting();
			if (GUILayout.Button("튜토리얼 스킵", new GUILayoutOption[0]))
			{
				this.Send_TutorialComplete();
			}
			if (GUILayout.Button("모든 돈 추가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AddMoney, 0);
			}
			if (GUILayout.Button("모든 돈 새로 세팅", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_SetMoney, 0);
			}
			if (GUILayout.Button("모든 돈 감소", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_SubtractMoney, 0);
			}
			if (GUILayout.Button("모든 아이템 추가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AddAllItems, 0);
			}
			if (GUILayout.Button("모든 덱 언락", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllDecksOpen, 0);
			}
			if (GUILayout.Button("레벨업중인택틱완료", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_TacticLevelUpComplete, 0);
			}
			if (GUILayout.Button("모든상점판매목록리셋", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllClearStoreSoldOutList, 0);
			}
			if (GUILayout.Button("플레이했던모든인던플레이횟수증가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllDungeonsPlayCount, 0);
			}
			if (GUILayout.Button("플레이했던모든인던완료횟수증가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllDungeonsClearCount, 0);
			}
			if (GUILayout.Button("플레이했던모든인던스테이지플레이횟수증가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllDungeonStagesPlayCount, 0);
			}
			if (GUILayout.Button("플레이했던모든인던스테이지완료횟수증가", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllDungeonStagesClearCount, 0);
			}
			if (GUILayout.Button("모든뽑기무료,쿨타임초기화", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_InitLotteryFreeCount, 0);
			}
			if (GUILayout.Button("아이템상점갱신회수초기화", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_InitStoreRefreshCount, 0);
			}
			if (GUILayout.Button("불타는던전모두클리어", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllClearDungeonBurning, 0);
			}
			if (GUILayout.Button("불타는던전모두초기화", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllInitDungeonBurning, 0);
			}
			if (GUILayout.Button("테스트메일삽입", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_TestMailInsert, 0);
			}
			if (GUILayout.Button("모든던전오픈", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AllOpenDungeons, 0);
			}
			if (GUILayout.Button("일일컨텐츠모두초기화", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_SubType_InitDailyContents, 0);
			}
			if (GUILayout.Button("계정초기화(재시작필요)", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_Account_Init, 0);
			}
			if (GUILayout.Button("히어로스탯", new GUILayoutOption[0]))
			{
				this.Send_Cheat(NetCommon.Cheat.Cheat_SubType.Cheat_Hero_Info, 0);
			}
			GUILayout.EndVertical();
			GUILayout.EndScrollView();
			// Kept after all controls so the buttons handle input first; the 10000-wide, 20-high
			// rectangle makes the top strip of the window the drag handle at any width.
			UnityEngine.GUI.DragWindow(new Rect(0f, 0f, 10000f, 20f));
		}

		private void Send_TutorialComplete()
		{
			NetCommon.C2S_TutorialComplete sendPacket = new NetCommon.C2S_TutorialComplete();
			Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(sendPacket);
		}

		/// <summary>
		/// The exp argument travels in the Exp field for every subtype; callers pass 0 except for
		/// the set-exp request.
		/// </summary>
		private void Send_Cheat(NetCommon.Cheat.Cheat_SubType type, int exp)
		{
			NetCommon.C2S_Cheat cheatPacket = new NetCommon.C2S_Cheat();
			cheatPacket.CheatSubType = type;
			cheatPacket.Exp = exp;
			Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(cheatPacket);
		}

		/// <summary>
		/// Local-data panel: each action changes LocalDB, NetDataContainer or battle units on the
		/// client and sends no cheat packet.
		/// </summary>
		public void CheatLocalDrawWindow(int windowId)
		{
			InGame.RPG_Player rpgvisible = Singleton<InGame.GameManagerInterface>.Instance.GetRPGVisible();
			GUI.ScreenMatrix(480, 800);
			this.scroll = GUILayout.BeginScrollView(this.scroll, new GUILayoutOption[0]);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			this.GameSpeed();
			if (GUILayout.Button("튜토리얼완료(재시작)", new GUILayoutOption[0]))
			{
				this.TutorialComplete();
			}
			if (GUILayout.Button("로컬데이터삭제(재시작)", new GUILayoutOption[0]))
			{
				// Prefs are flushed to disk before the quit request.
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
				Application.Quit();
			}
			if (GUILayout.Button("몬스터 다 죽이기", new GUILayoutOption[0]))
			{
				this.KillMonsterAll(rpgvisible);
			}
			if (GUILayout.Button("히어로 다 죽이기", new GUILayoutOption[0]))
			{
				this.KillHeroAll(rpgvisible);
			}
			if (GUILayout.Button("히어로 98렙", new GUILayoutOption[0]))
			{
				this.Hero98Level(rpgvisible);
			}
			if (GUILayout.Button("맨앞 히어로 죽이기", new GUILayoutOption[0]))
			{
				this.KillHeroFirst(rpgvisible);
			}
			if (GUILayout.Button("현재스테이지 완료", new GUILayoutOption[0]))
			{
				this.StageComplete(rpgvisible);
			}
			if (GUILayout.Button("인던 티켓 충전", new GUILayoutOption[0]))
			{
				this.RefillIndunTicket();
			}
			if (GUILayout.Button("인던 완료 하기", new GUILayoutOption[0]))
			{
				this.IndunComplete(rpgvisible);
			}
			if (GUILayout.Button("소환사 EXP1000 상승", new GUILayoutOption[0]))
			{
				this.SummonerExpUp();
			}
			if (GUILayout.Button("돈 상승", new GUILayoutOption[0]))
			{
				this.AddMoney();
			}
			// These helpers draw their own buttons, so they are called on every pass rather than
			// behind a button check.
			this.AllItemAdd();
			this.RuneItemAdd();
			if (GUILayout.Button("사망한 히어로들 시간에 의한 부활", new GUILayoutOption[0]))
			{
				this.HeroRegenByTimer();
			}
			GUILayout.EndVertical();
			GUILayout.EndScrollView();
			UnityEngine.GUI.DragWindow(new Rect(0f, 0f, 10000f, 20f));
		}

		private void TutorialComplete()
		{
			NetCommon.C2S_TutorialComplete sendPacket = new NetCommon.C2S_TutorialComplete();
			Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(sendPacket);
		}

		/// <summary>
		/// Validates the id against Data_Item key (id, 0) before granting 10, then saves, rebuilds
		/// hero and tactic alarms and raises Item_Changed so open UI refreshes.
		/// </summary>
		private void ItemAdd()
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label("아이템 아이디:", new GUILayoutOption[0]);
			this.itemID = GUILayout.TextField(this.itemID, new GUILayoutOption[0]);
			if (GUILayout.Button("지급+10", new GUILayoutOption[0]) && !string.IsNullOrEmpty(this.itemID))
			{
				int id = int.Parse(this.itemID);
				if (ExcelData.DataManager.GetItem<ExcelData.Data_Item>(new ExcelData.TwoKey(id, 0)) != null)
				{
					this.itemAdd(id);
					LocalDB.LocalDBManager.Save();
					UI.HeroAlarmDictionary.Rebuild();
					UI.TacticAlarmDictionary.Rebuild();
					UI.UIContentsUpdater.EventCall(Contents_Alarm.Event.Item_Changed, new object[0]);
				}
			}
			GUILayout.EndHorizontal();
		}

		private void HeroRegenByTimer()
		{
			// Completes the Hero_RegenByTime schedule event at once instead of waiting for its
			// timer.
			ScheduleManager.CompleteEvent(ScheduleEvent.Hero_RegenByTime);
		}

		/// <summary>
		/// Grants 10 of every row in three tables. Rune rows pass their Grade, and the others use
		/// grade 0.
		/// </summary>
		private void AllItemAdd()
		{
			if (GUILayout.Button("모든아이템 지급+10", new GUILayoutOption[0]))
			{
				foreach (object entry in ExcelData.DataManager.Data_Item)
				{
					ExcelData.Data_Item item = ((DictionaryEntry)entry).Value as ExcelData.Data_Item;
					// itemAdd saves LocalDB on each call, so a table of N rows means N saves
					// before the final one below.
					this.itemAdd(item.Id);
				}
				foreach (object fragmentEntry in ExcelData.DataManager.Data_ItemFragment)
				{
					ExcelData.Data_Item fragment = ((DictionaryEntry)fragmentEntry).Value as ExcelData.Data_Item;
					this.itemAdd(fragment.Id);
				}
				foreach (object runeEntry in ExcelData.DataManager.Data_ItemAwakenRune)
				{
					ExcelData.Data_Item rune = ((DictionaryEntry)runeEntry).Value as ExcelData.Data_Item;
					this.itemAdd(rune.Id, rune.Grade);
				}
				UI.TacticAlarmDictionary.Rebuild();
				UI.HeroAlarmDictionary.Rebuild();
				UI.UIContentsUpdater.EventCall(Contents_Alarm.Event.Item_Changed, new object[0]);
				LocalDB.LocalDBManager.Save();
			}
		}

		/// <summary>
		/// Grants only the awaken-rune table, with the same alarm rebuild, event and save as
		/// AllItemAdd.
		/// </summary>
		private void RuneItemAdd()
		{
			if (GUILayout.Button("룬 아이템 지급 +10", new GUILayoutOption[0]))
			{
				foreach (object entry in ExcelData.DataManager.Data_ItemAwakenRune)
				{
					ExcelData.Data_Item rune = ((DictionaryEntry)entry).Value as ExcelData.Data_Item;
					this.itemAdd(rune.Id, rune.Grade);
				}
				UI.TacticAlarmDictionary.Rebuild();
				UI.HeroAlarmDictionary.Rebuild();
				UI.UIContentsUpdater.EventCall(Contents_Alarm.Event.Item_Changed, new object[0]);
				LocalDB.LocalDBManager.Save();
			}
		}

		private void GameSpeed()
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label("게임속도", new GUILayoutOption[0]);
			// The toggle label names the state a click switches to, showing "On" while disabled.
			this.useTimeScale = GUILayout.Toggle(this.useTimeScale, (!this.useTimeScale) ? "On" : "Off", new GUILayoutOption[0]);
			if (this.useTimeScale)
			{
				// The slider ranges from 0.1 to 10, and Time.timeScale is written only while
				// enabled. Switching off leaves the last chosen scale in effect; the default scale
				// is 1.
				this.timeScale = GUILayout.HorizontalSlider(this.timeScale, 0.1f, 10f, new GUILayoutOption[]
				{
					GUILayout.Width(100f)
				});
				Time.timeScale = this.timeScale;
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Hits each alive Right-team unit for 1000000 damage and then sends its death event
		/// directly.
		/// </summary>
		private void KillMonsterAll(InGame.RPG_Player rpg)
		{
			List<InGame.AUnitBattle> aliveList = rpg.UnitManager.GetAliveList(InGame.TeamType.Right);
			foreach (InGame.AUnitBattle unit in aliveList)
			{
				unit.OnDamaged(1000000);
				unit.SendStateEvent(InGame.CharacterEventType.Event_Unit_Death, unit);
			}
		}

		private void KillHeroAll(InGame.RPG_Player rpg)
		{
			List<InGame.AUnitBattle> aliveList = rpg.UnitManager.GetAliveList(InGame.TeamType.Left);
			foreach (InGame.AUnitBattle unit in aliveList)
			{
				unit.OnDamaged(1000000);
				unit.SendStateEvent(InGame.CharacterEventType.Event_Unit_Death, unit);
			}
		}

		/// <summary>
		/// Sets level 98 in both the LocalDB hero record and the NetDataContainer HeroInfo for each
		/// alive Left-team unit, then raises Hero_LvUp with that info. There is no LocalDB.Save
		/// here, so the record is written only when a later action saves.
		/// </summary>
		private void Hero98Level(InGame.RPG_Player rpg)
		{
			List<InGame.AUnitBattle> aliveList = rpg.UnitManager.GetAliveList(InGame.TeamType.Left);
			foreach (InGame.AUnitBattle unit in aliveList)
			{
				LocalDB.DB_HERO.DATASET heroData = LocalDB.LocalDBManager.DB_HERO.Find(unit.Data.UnitData.Id);
				heroData.lv = 98;
				NetCommon.HeroInfo heroInfo = NetCommon.NetDataContainer.GetHeroInfo(unit.Data.UnitData.Id);
				heroInfo.LV = 98;
				UI.UIContentsUpdater.EventCall(Contents_Hero.Event.Hero_LvUp, new object[]
				{
					heroInfo
				});
			}
		}

		private void KillHeroFirst(InGame.RPG_Player rpg)
		{
			List<InGame.AUnitBattle> aliveList = rpg.UnitManager.GetAliveList(InGame.TeamType.Left);
			// Stops after the first unit, which is the first entry of the alive list.
			foreach (InGame.AUnitBattle unit in aliveList)
			{
				unit.OnDamaged(1000000);
				unit.SendStateEvent(InGame.CharacterEventType.Event_Unit_Death, unit);
				break;
			}
		}

		/// <summary>
		/// Sets remaining tickets to 5 for every stage, normal and hell, in each LocalDB dungeon
		/// and in the matching NetDataContainer stage info. The bool passed to GetStageInfo picks
		/// the hell list, and one save follows all loops.
		/// </summary>
		private void RefillIndunTicket()
		{
			foreach (LocalDB.DB_INDUN.DATASET indun in LocalDB.LocalDBManager.DB_INDUN.dataList.Values)
			{
				foreach (NetCommon.StageInfo stageInfo in indun.stageInfoList.Values)
				{
					stageInfo.RemainTicketCount = 5;
					NetCommon.NetDataContainer.GetIndunInfo(indun.id).GetStageInfo(stageInfo.ID, false).RemainTicketCount = 5;
				}
				foreach (NetCommon.StageInfo hellStageInfo in indun.stageHellInfoList.Values)
				{
					hellStageInfo.RemainTicketCount = 5;
					NetCommon.NetDataContainer.GetIndunInfo(indun.id).GetStageInfo(hellStageInfo.ID, true).RemainTicketCount = 5;
				}
			}
			LocalDB.LocalDBManager.Save();
		}

		private void StageComplete(InGame.RPG_Player rpg)
		{
			// Experience is captured before the request, so the result screen can compare it with
			// the value after the reward.
			Contents_BattleDeck.SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
			// Battle updates are paused before the completion packet goes out.
			rpg.SetEnableUpdate(false);
			NetCommon.C2S_Deck_Indun_Stage_Complete completePacket = new NetCommon.C2S_Deck_Indun_Stage_Complete();
			completePacket.DeckID = rpg.DeckID;
			completePacket.IndunID = rpg.BattleInfo.createInfo.indunID;
			completePacket.StageID = rpg.BattleInfo.createInfo.stageID;
			completePacket.IndunResultType = NetCommon.StageResultType.Success;
			Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(completePacket);
		}

		/// <summary>
		/// Writes the typed stage id into the deck's LocalDB record and then reports it complete.
		/// IndunResultType is not set on this packet, so it keeps its default.
		/// </summary>
		private void StageCompleteByStageID(InGame.RPG_Player rpg)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label("스테이지 아이디:", new GUILayoutOption[0]);
			this.stageID = GUILayout.TextField(this.stageID, new GUILayoutOption[0]);
			if (GUILayout.Button("완료", new GUILayoutOption[0]) && !string.IsNullOrEmpty(this.stageID))
			{
				int stage = int.Parse(this.stageID);
				rpg.SetEnableUpdate(false);
				LocalDB.LocalDBManager.DB_DECK.dataList[rpg.DeckID].stageID = stage;
				Contents_BattleDeck.SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
				NetCommon.C2S_Deck_Indun_Stage_Complete completePacket = new NetCommon.C2S_Deck_Indun_Stage_Complete();
				completePacket.DeckID = rpg.DeckID;
				completePacket.IndunID = rpg.BattleInfo.createInfo.indunID;
				completePacket.StageID = stage;
				Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(completePacket);
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Like StageComplete, but the packet carries only deck and dungeon ids; StageID and
		/// IndunResultType keep their defaults.
		/// </summary>
		private void IndunComplete(InGame.RPG_Player rpg)
		{
			Contents_BattleDeck.SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
			rpg.SetEnableUpdate(false);
			NetCommon.C2S_Deck_Indun_Stage_Complete completePacket = new NetCommon.C2S_Deck_Indun_Stage_Complete();
			completePacket.DeckID = rpg.DeckID;
			completePacket.IndunID = rpg.BattleInfo.createInfo.indunID;
			Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(completePacket);
		}

		/// <summary>
		/// Adds 1000 experience to both stores and raises the summoner level-up alarm only when
		/// GetSummonerLv differs. For example, if 4500 and 5500 fall in different levels, the alarm
		/// fires. The before value must be taken ahead of the additions.
		/// </summary>
		private void SummonerExpUp()
		{
			Contents_BattleDeck.SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
			LocalDB.LocalDBManager.DB_USER.data.exp += 1000;
			NetCommon.NetDataContainer.UserInfo.Exp += 1000;
			int levelBefore = ExcelData.DataManager.GetSummonerLv(Contents_BattleDeck.SummonerExpBefore);
			int levelAfter = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
			if (levelBefore != levelAfter)
			{
				Contents_Alarm.OnSummonerExpUp();
			}
			LocalDB.LocalDBManager.Save();
		}

		private void AddMoney()
		{
			// Each compound assignment yields the new LocalDB value, so both stores get the same
			// number, e.g. coin 200 becomes 1200 in each. The same applies to ruby, hp and both
			// hammers.
			NetCommon.NetDataContainer.UserInfo.Coin = (LocalDB.LocalDBManager.DB_USER.data.coin += 1000);
			NetCommon.NetDataContainer.UserInfo.Ruby = (LocalDB.LocalDBManager.DB_USER.data.ruby += 1000);
			NetCommon.NetDataContainer.UserInfo.HpCount = (LocalDB.LocalDBManager.DB_USER.data.hp += 1000);
			NetCommon.NetDataContainer.UserInfo.AdvancedHammer = (LocalDB.LocalDBManager.DB_USER.data.advancedHammer += 1000);
			NetCommon.NetDataContainer.UserInfo.NormalHammer = (LocalDB.LocalDBManager.DB_USER.data.normalHammer += 1000);
			LocalDB.LocalDBManager.Save();
			UI.UIContentsUpdater.EventCall(Contents_Alarm.Event.Money_Changed, new object[0]);
			UI.HeroAlarmDictionary.Rebuild();
			UI.TacticAlarmDictionary.Rebuild();
		}

		/// <summary>
		/// Grants 10 at grade 0. The serial number returned by AddItem fetches the ItemInfo, its
		/// Count is set to 10, the info is added to NetDataContainer, and LocalDB is saved.
		/// </summary>
		private void itemAdd(int id)
		{
			int itemId = id;
			int itemGrade = 0;
			int count = 10;
			NetCommon.ItemInfo itemInfo = NetCommon.CustomFunctions.GetItemBySn(NetCommon.CustomFunctions.AddItem(itemId, itemGrade, count).sn);
			itemInfo.Count = count;
			NetCommon.NetDataContainer.AddItem(itemInfo);
			LocalDB.LocalDBManager.Save();
		}

		/// <summary>
		/// Same as the grade-0 overload but with the caller's grade.
		/// </summary>
		private void itemAdd(int id, int grade)
		{
			int itemId = id;
			int itemGrade = grade;
			int count = 10;
			NetCommon.ItemInfo itemInfo = NetCommon.CustomFunctions.GetItemBySn(NetCommon.CustomFunctions.AddItem(itemId, itemGrade, count).sn);
			itemInfo.Count = count;
			NetCommon.NetDataContainer.AddItem(itemInfo);
			LocalDB.LocalDBManager.Save();
		}

		/// <summary>
		/// Whether the game-speed slider drives Time.timeScale; off by default.
		/// </summary>
		private bool useTimeScale;

		/// <summary>
		/// Window position and size, updated by dragging through OnGUI.
		/// </summary>
		private Rect _WindowRect = new Rect(50f, 550f, 300f, 200f);

		private Vector2 scroll = Vector2.zero;

		/// <summary>
		/// Raw text from the EXP field; parsed only when its button is clicked.
		/// </summary>
		private string exp = string.Empty;

		/// <summary>
		/// Raw text from the item-id field, kept between passes.
		/// </summary>
		private string itemID = string.Empty;

		/// <summary>
		/// Slider value, starting at normal speed 1.
		/// </summary>
		private float timeScale = 1f;

		/// <summary>
		/// Raw text from the stage-id field used by StageCompleteByStageID.
		/// </summary>
		private string stageID = string.Empty;
	}
}
