/*
 * Drives the summoner panel of the battle deck lobby for one deck at a time. It shows the
 * nickname, level, auto-skill toggle and tactic slot list, and switches between camp, normal and
 * farming layouts. InitInfo stores the deck, and UpdateUI picks a layout from the deck's camp
 * state and the dungeon type of its instance dungeon record. Handlers registered with
 * UIContentsUpdater re-run UpdateUI or toggle groups when an event names the stored deck. Farming
 * mode starts a once-per-second Timer that counts down to the farming expiry, and UpdateUI cancels
 * that Timer before choosing a layout.
 */
using ExcelData;
using InGame;
using NetCommon;
using System;
using UnityEngine;
using Utility;

namespace UI
{
	/// <summary>
	/// Declares the Resources path of the prefab for this dialog.
	/// </summary>
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_Summoner")]
	public class UIDialog_BattleDeck_Summoner : UIDialogBase
	{
		/// <summary>
		/// PlaySummonerAnimation passes each member's name to Animator.Play, so a member must match
		/// an animator state of the same name. Tactic_1 to Tactic_4 pair with tactic list indexes 0
		/// to 3.
		/// </summary>
		public enum AnimationType
		{
			Summoner_Idle,
			Summoner_Move_1,
			Summoner_Tactic_1,
			Summoner_Tactic_2,
			Summoner_Tactic_3,
			Summoner_Tactic_4
		}

		[SerializeField]
		private UIWidget_Summoner_TacticSlotList _Widget_TacticSlotList;

		[SerializeField]
		private UIPopupDialog_Talk _Dlg_Talk;

		[SerializeField]
		private UIPopupDialog_Talk _Dlg_TalkNormal;

		[SerializeField]
		private GameObject _Group_Info;

		[SerializeField]
		private GameObject _Group_IndunInfo;

		[SerializeField]
		private GameObject _Group_FarmingInfo;

		[SerializeField]
		private UIButton _Button_FarmingDirectComplete;

		[SerializeField]
		private UIButton _Button_FarmingCompleteByTime;

		[SerializeField]
		private UILabel _Label_FarmingCompletePrice;

		[SerializeField]
		private UILabel _Label_FarmingRemainTime;

		[SerializeField]
		private UIToggle _Button_Auto;

		[SerializeField]
		private UILabel _Summoner_Lv;

		[SerializeField]
		private UILabel _Label_NickName;

		[SerializeField]
		private UIButton _Button_GotoCamp;

		[SerializeField]
		private Animator _Animator_Summoner;

		[SerializeField]
		private UITalkInfoList.TalkInfo _Talk_MoveDeck;

		[SerializeField]
		private UITalkInfoList.TalkInfo _Talk_MoveCamp;

		/// <summary>
		/// Its stringTableID list is replaced with the used skill's name before each showing.
		/// </summary>
		[SerializeField]
		private UITalkInfoList.TalkInfo _Talk_SkillUse;

		/// <summary>
		/// Its stringTableID list is replaced with the tutorial's string ID before each showing.
		/// </summary>
		[SerializeField]
		private UITalkInfoList.TalkInfo _Talk_Normal;

		/// <summary>
		/// Deck currently shown; while null, UpdateUI falls back to the camp layout.
		/// </summary>
		private DeckInfo _DeckInfo;

		/// <summary>
		/// Looked up from the deck's IndunID in UpdateUI; the layout methods read it for the
		/// dungeon type and to decide whether to refresh the slot list.
		/// </summary>
		private Data_StageInstanceDungeon _DataIndun;

		private static Action acn;

		public void InitInfo(DeckInfo deckInfo)
		{
			_DeckInfo = deckInfo;
            UpdateUI();
		}

		public void UpdateUI()
		{
			// Stops a countdown left over from a previous farming layout; SetFarmingMode restarts
			// it when farming time remains.
			base.CancelInvoke("Timer");
			if (_DeckInfo != null)
			{
				_DataIndun = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);
			}
			_Label_NickName.text = NetDataContainer.UserInfo.NickName;
			_Widget_TacticSlotList.UpdateUI();
			_Dlg_Talk.gameObject.SetActive(false);
			_Dlg_TalkNormal.gameObject.SetActive(false);
			UpdateUIExp();
			// With no deck, SetCampMode's call to SetNormalMode returns at once, so only the
			// camp-specific toggles are applied.
			if (_DeckInfo == null)
			{
				SetCampMode();
				return;
			}
			RPG_Player rPGByDeckID = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			// Camp state is checked before dungeon type, so a deck in camp gets the camp layout
			// whatever its dungeon. Types other than Normal and Farming, such as Tutorial, get the
			// normal layout.
			if (Singleton<GameManagerInterface>.Instance.IsRpgCampMode(_DeckInfo.ID))
			{
				SetCampMode();
			}
			else if (_DataIndun.DungeonType == DungeonType.Normal)
			{
				SetNormalMode();
			}
			else if (_DataIndun.DungeonType == DungeonType.Farming)
			{
				SetFarmingMode();
			}
			else
			{
				SetNormalMode();
			}
		}

		private void UpdateUIExp()
		{
			// The level comes from total exp, and the string-table format receives it as its first
			// argument. The auto toggle mirrors the static flag that OnButton_Auto writes.
			int summonerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
			_Summoner_Lv.text = string.Format(DataManager.GetString("IDS_inGame_title_2"), summonerLv);
			_Button_Auto.value = BattleInfo.autoModeUserSkill;
		}

		/// <summary>
		/// Unlike the handlers in OnAddContentsUpdater, these four have no matching Remove call in
		/// this class.
		/// </summary>
		protected override void OnAwakeUI()
		{
			UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageStart, base.gameObject, OnEvent_RPG_StageStart);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClear, base.gameObject, OnEvent_RPG_StageClear);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_FarmingComplete, base.gameObject, OnEvent_BattleDeck_RPG_FarmingComplete);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_FarmingCompletByTime, base.gameObject, OnEvent_Deck_FarmingCompletByTime);
		}

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Summoner_LevelUp, base.gameObject, OnEvent_Summoner_LevelUp);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Selected, base.gameObject, OnEvent_BattleDeck_Select);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoCamp, base.gameObject, OnEvent_UI_DeckGoCamp);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckExitIndun, base.gameObject, OnEvent_UI_DeckExitIndun);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_TacticSkillStart, base.gameObject, OnEvent_RPG_TacticSkillStart);
			UIContentsUpdater.Add(Contents_Arena.Event.Arena_Play, base.gameObject, OnEvent_RPG_ArenaPlay);
			UIContentsUpdater.Add(Contents_Arena.Event.Arena_Complete, base.gameObject, OnEvent_RPG_ArenaComplete);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_SummonerTalk, base.gameObject, OnEvent_Tutorial_SummonerTalk);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_UIVisible, base.gameObject, OnEvent_Tutorial_UIVisible);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_CreateNickname, base.gameObject, OnEvent_CreateNickname);
		}

		/// <summary>
		/// Each Remove is keyed by this game object and an event, so entries here need to stay in
		/// step with OnAddContentsUpdater.
		/// </summary>
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(base.gameObject, Contents_Alarm.Event.Summoner_LevelUp);
			UIContentsUpdater.Remove(base.gameObject, Contents_BattleDeck.Event.Deck_Selected);
			UIContentsUpdater.Remove(base.gameObject, Contents_BattleDeck.Event.UI_DeckGoCamp);
			UIContentsUpdater.Remove(base.gameObject, Contents_BattleDeck.Event.UI_DeckExitIndun);
			UIContentsUpdater.Remove(base.gameObject, Contents_BattleDeck.Event.RPG_TacticSkillStart);
			UIContentsUpdater.Remove(base.gameObject, Contents_Arena.Event.Arena_Play);
			UIContentsUpdater.Remove(base.gameObject, Contents_Arena.Event.Arena_Complete);
			UIContentsUpdater.Remove(base.gameObject, Contents_Tutorial.Event.Event_ContentsUpdate);
			UIContentsUpdater.Remove(base.gameObject, Contents_Tutorial.Event.Event_SummonerTalk);
			UIContentsUpdater.Remove(base.gameObject, Contents_Tutorial.Event.Event_UIVisible);
			UIContentsUpdater.Remove(base.gameObject, Contents_Tutorial.Event.Event_CreateNickname);
		}

		/// <summary>
		/// args[0] is the deck and args[1] the server message. Only a matching deck ID with an end
		/// type other than Cancel refreshes the panel.
		/// </summary>
		private void OnEvent_BattleDeck_RPG_FarmingComplete(params object[] args)
		{
			if (_DeckInfo == null)
			{
				return;
			}
			DeckInfo deckInfo = (DeckInfo)args[0];
			S2C_Deck_Indun_Farming_Complete s2C_Deck_Indun_Farming_Complete = (S2C_Deck_Indun_Farming_Complete)args[1];
			if (deckInfo.ID == _DeckInfo.ID && s2C_Deck_Indun_Farming_Complete.FarmingEndType != FarmingEndType.Cancel)
			{
				UpdateUI();
			}
		}

		/// <summary>
		/// args[0] is the deck; decks are matched by ID.
		/// </summary>
		private void OnEvent_Deck_FarmingCompletByTime(params object[] args)
		{
			if (_DeckInfo == null)
			{
				return;
			}
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo.ID == _DeckInfo.ID)
			{
				UpdateUI();
			}
		}

		private void OnEvent_CreateNickname(params object[] args)
		{
			UpdateUI();
		}

		/// <summary>
		/// args[0] is a boxed int cast to the element enum. The GoCamp button can show only for
		/// Normal or Tutorial dungeons. Below tutorial step 15 the tutorial's visibility rule
		/// decides; from step 15 on the button is shown.
		/// </summary>
		private void OnEvent_Tutorial_UIVisible(params object[] args)
		{
			Tutorial_Function_UIVisible.UIElement uIElement = (Tutorial_Function_UIVisible.UIElement)((int)args[0]);
			bool flag = (bool)args[1];
			if (uIElement == Tutorial_Function_UIVisible.UIElement.Button_GoCamp)
			{
				if (_DataIndun != null && (_DataIndun.DungeonType == DungeonType.Normal || _DataIndun.DungeonType == DungeonType.Tutorial))
				{
					if (NetDataContainer.UserInfo.TutorialStep < 15)
					{
						_Button_GotoCamp.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_GoCamp));
					}
					else
					{
						_Button_GotoCamp.gameObject.SetActive(true);
					}
				}
				else
				{
					_Button_GotoCamp.gameObject.SetActive(false);
				}
			}
			if (uIElement == Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill)
			{
				_Widget_TacticSlotList.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill));
			}
		}

		/// <summary>
		/// Shows the single string-table ID in args[0] as the normal talk line.
		/// </summary>
		private void OnEvent_Tutorial_SummonerTalk(params object[] args)
		{
			string item = (string)args[0];
			_Talk_Normal.stringTableID.Clear();
			_Talk_Normal.stringTableID.Add(item);
			_Dlg_TalkNormal.ShowTalk(_Talk_Normal);
		}

		private void OnEvent_Summoner_LevelUp(params object[] args)
		{
			UpdateUIExp();
		}

		/// <summary>
		/// args[0] is a deck ID. The deck is rebound and the UI refreshed before the move animation
		/// plays.
		/// </summary>
		private void OnEvent_BattleDeck_Select(params object[] args)
		{
			int arg = (int)args[0];
			InitInfo(NetDataContainer.GetDeckInfo(arg));
			PlaySummonerAnimation(AnimationType.Summoner_Move_1);
		}

		/// <summary>
		/// Matches by reference rather than by ID, so the event must carry the same DeckInfo
		/// instance that is stored here.
		/// </summary>
		private void OnEvent_RPG_StageStart(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo == _DeckInfo)
			{
				_Widget_TacticSlotList.UpdateUI();
				UpdateUI();
			}
		}

		/// <summary>
		/// Hides the info group when the stored deck clears a stage.
		/// </summary>
		private void OnEvent_RPG_StageClear(params object[] args)
		{
			if (_DeckInfo == null)
			{
				return;
			}
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo == _DeckInfo)
			{
				_Group_Info.SetActive(false);
			}
		}

		private void OnEvent_RPG_ArenaPlay(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo == _DeckInfo)
			{
				UpdateUI();
			}
		}

		/// <summary>
		/// Like a stage clear, an arena finish hides the info group for the matching deck.
		/// </summary>
		private void OnEvent_RPG_ArenaComplete(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo == _DeckInfo)
			{
				_Group_Info.SetActive(false);
			}
		}

		/// <summary>
		/// Rebinds the panel to the deck in args[0].
		/// </summary>
		private void OnEvent_BattleDeck_IndunStart(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			InitInfo(deckInfo);
		}

		/// <summary>
		/// Switches to the camp layout and shows the move-to-camp talk when the event names this
		/// deck's ID.
		/// </summary>
		private void OnEvent_UI_DeckGoCamp(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (null == _DeckInfo)
			{
				return;
			}
			if (deckInfo.ID == _DeckInfo.ID)
			{
				SetCampMode();
				_Dlg_Talk.ShowTalk(_Talk_MoveCamp);
			}
		}

		/// <summary>
		/// Handled the same way as a return to camp: camp layout plus the move-to-camp talk.
		/// </summary>
		private void OnEvent_UI_DeckExitIndun(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (null == _DeckInfo)
			{
				return;
			}
			if (deckInfo.ID == _DeckInfo.ID)
			{
				SetCampMode();
				_Dlg_Talk.ShowTalk(_Talk_MoveCamp);
			}
		}

		/// <summary>
		/// args[1] is a tactic ID, and its index in Tactic_InfoList picks the animation. For
		/// example, an ID found at index 2 plays Summoner_Tactic_3. Index 4 or higher plays no
		/// animation but still shows the talk, and -1 skips both. The talk text is the skill's Name
		/// used as a string-table ID.
		/// </summary>
		private void OnEvent_RPG_TacticSkillStart(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (null == _DeckInfo)
			{
				return;
			}
			if (deckInfo.ID == _DeckInfo.ID)
			{
				int id = (int)args[1];
				int num = NetDataContainer.Tactic_InfoList.FindIndex(id);
				if (num != -1)
				{
					if (num == 0)
					{
						PlaySummonerAnimation(AnimationType.Summoner_Tactic_1);
					}
					else if (num == 1)
					{
						PlaySummonerAnimation(AnimationType.Summoner_Tactic_2);
					}
					else if (num == 2)
					{
						PlaySummonerAnimation(AnimationType.Summoner_Tactic_3);
					}
					else if (num == 3)
					{
						PlaySummonerAnimation(AnimationType.Summoner_Tactic_4);
					}
					_Talk_SkillUse.stringTableID.Clear();
					_Talk_SkillUse.stringTableID.Add(DataManager.GetSkill<Data_SkillBase>(id).Name);
					_Dlg_Talk.ShowTalk(_Talk_SkillUse);
				}
			}
		}

		/// <summary>
		/// Runs SetNormalMode first and then overrides its result. Because SetNormalMode can return
		/// early, the camp toggles below apply in every case.
		/// </summary>
		private void SetCampMode()
		{
			SetNormalMode();
			_Button_GotoCamp.gameObject.SetActive(false);
			_Group_Info.SetActive(true);
			_Group_FarmingInfo.SetActive(false);
			_Group_IndunInfo.SetActive(true);
			_Widget_TacticSlotList.Show();
			_Widget_TacticSlotList.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill));
		}

		/// <summary>
		/// Returns early without a deck or without an RPG player for it. At StageEnd only the info
		/// group and camp button are hidden.
		/// </summary>
		private void SetNormalMode()
		{
			if (_DeckInfo == null)
			{
				return;
			}
			RPG_Player rPGByDeckID = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			if (null == rPGByDeckID)
			{
				return;
			}
			bool flag = rPGByDeckID.BattleState == BattleState.StageEnd;
			if (flag)
			{
				_Group_Info.SetActive(false);
				_Button_GotoCamp.gameObject.SetActive(false);
				return;
			}
			_Group_Info.SetActive(true);
			_Group_FarmingInfo.SetActive(false);
			_Group_IndunInfo.SetActive(true);
			// Below tutorial step 15 the tutorial's rule decides whether the camp button shows.
			if (NetDataContainer.UserInfo.TutorialStep < 15)
			{
				_Button_GotoCamp.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_GoCamp));
			}
			else
			{
				_Button_GotoCamp.gameObject.SetActive(true);
			}
			_Widget_TacticSlotList.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill));
			// The slot list is refreshed only once a dungeon record has been found.
			if (null == _DataIndun)
			{
				return;
			}
			_Widget_TacticSlotList.UpdateUI();
		}

		/// <summary>
		/// Same layout as SetNormalMode, but it has no null check on _DeckInfo, so it needs a deck
		/// to be set.
		/// </summary>
		private void SetSpecialMode()
		{
			RPG_Player rPGByDeckID = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			if (null == rPGByDeckID)
			{
				return;
			}
			bool flag = rPGByDeckID.BattleState == BattleState.StageEnd;
			if (flag)
			{
				_Group_Info.SetActive(false);
				_Button_GotoCamp.gameObject.SetActive(false);
				return;
			}
			_Group_Info.SetActive(true);
			_Group_FarmingInfo.SetActive(false);
			_Group_IndunInfo.SetActive(true);
			if (NetDataContainer.UserInfo.TutorialStep < 15)
			{
				_Button_GotoCamp.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_GoCamp));
			}
			else
			{
				_Button_GotoCamp.gameObject.SetActive(true);
			}
			_Widget_TacticSlotList.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill));
			if (null == _DataIndun)
			{
				return;
			}
			_Widget_TacticSlotList.UpdateUI();
		}

		/// <summary>
		/// The farming group shows even at StageEnd, and only the info group follows the battle
		/// state.
		/// </summary>
		private void SetFarmingMode()
		{
			RPG_Player rPGByDeckID = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			if (null == rPGByDeckID)
			{
				return;
			}
			bool flag = rPGByDeckID.BattleState == BattleState.StageEnd;
			if (flag)
			{
				_Group_Info.SetActive(false);
			}
			else
			{
				_Group_Info.SetActive(true);
			}
			_Group_FarmingInfo.SetActive(true);
			_Group_IndunInfo.SetActive(false);
			_Widget_TacticSlotList.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.SlotList_TacticSkill));
			// Remaining seconds are ExpireTimeSec minus the current Unix time in DataManager.GMT.
			// For example, 1000 − 940 = 60 shows the direct-complete and camp buttons and starts
			// the countdown. A result of 0 or less shows 00:00:00 and the complete-by-time button
			// instead.
			long num = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			if (num > 0L)
			{
				_Button_FarmingCompleteByTime.gameObject.SetActive(false);
				_Button_FarmingDirectComplete.gameObject.SetActive(true);
				_Button_GotoCamp.gameObject.SetActive(true);
				// Cancelling first keeps repeated calls from stacking several repeating timers.
				// The zero delay fills the labels right away.
				base.CancelInvoke("Timer");
				base.InvokeRepeating("Timer", 0f, 1f);
			}
			else
			{
				_Label_FarmingRemainTime.text = "00:00:00";
				_Button_FarmingCompleteByTime.gameObject.SetActive(true);
				_Button_FarmingDirectComplete.gameObject.SetActive(false);
				_Button_GotoCamp.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Recomputes the remaining time every second. At exactly 0 it still shows 00:00:00, and on
		/// the next tick the value is negative, so it stops and calls UpdateUI, which redraws the
		/// expired farming layout.
		/// </summary>
		private void Timer()
		{
			long num = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			if (num < 0L)
			{
				base.CancelInvoke("Timer");
				UpdateUI();
				return;
			}
			// The farming stage record is keyed by the pair IndunID and RecentStageID.
			Data_StageInfo_Farming data_StageInfo_Farming = DataManager.Data_StageInfo_Farming.Find(new TwoKey(_DeckInfo.IndunID, _DeckInfo.RecentStageID));
			// N0 formats the price with group separators and no decimals.
			_Label_FarmingCompletePrice.text = PriceChecker.GetFarmingCompletePrice(NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo, data_StageInfo_Farming).ToString("N0");
			// TimeSpan prints hh:mm:ss below one day, so 3725 seconds becomes 01:02:05.
			_Label_FarmingRemainTime.text = TimeSpan.FromSeconds(num).ToString();
		}

		public void PlaySummonerAnimation(AnimationType anim)
		{
			// Turning the object off and on resets the Animator, so Play restarts the state even
			// when it is the one already playing.
			_Animator_Summoner.gameObject.SetActive(false);
			_Animator_Summoner.gameObject.SetActive(true);
			_Animator_Summoner.Play(anim.ToString());
		}

		public void OnButton_FarmingDirectComplete()
		{
			// Uses the same price source as the Timer label. When the user's Ruby is below the
			// price, a need-ruby talk is anchored at the price label and no event is raised.
			Data_StageInfo_Farming data_StageInfo_Farming = DataManager.Data_StageInfo_Farming.Find(new TwoKey(_DeckInfo.IndunID, _DeckInfo.RecentStageID));
			if (PriceChecker.GetFarmingCompletePrice(NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo, data_StageInfo_Farming) > NetDataContainer.UserInfo.Ruby)
			{
				PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Label_FarmingCompletePrice.transform);
			}
			else
			{
				UIEventCallback.EventCall(UIEvent.DeckFarmingDirectComplete, _DeckInfo);
			}
		}

		public void OnButton_GotoCamp()
		{
			// Confirming raises a farming cancel when this deck is the one farming, and an exit
			// from the dungeon otherwise. The empty second delegate makes declining do nothing.
			UIScreen_SystemPopup.PopupExitDungeon_Normal(delegate
			{
				if (NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo.DeckID == _DeckInfo.ID)
				{
					UIEventCallback.EventCall(UIEvent.DeckFarmingCancel, _DeckInfo);
				}
				else
				{
					UIEventCallback.EventCall(UIEvent.DeckExitIndun, _DeckInfo);
				}
			}, delegate
			{
			});
		}

		public void OnButton_FarmingCompleteByTime()
		{
			// Time is checked again at click time, so the event fires only once the farming has
			// expired.
			long num = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			if (num <= 0L)
			{
				UIEventCallback.EventCall(UIEvent.DeckFarmingCompleteByTime, _DeckInfo);
			}
		}

		public void OnButton_Auto()
		{
			// Writes the toggle into the static flag that UpdateUIExp reads back into the toggle.
			BattleInfo.autoModeUserSkill = _Button_Auto.value;
		}
	}
}
