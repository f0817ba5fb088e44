/*
 * Shows the entry screen for one deck's instance dungeon in Normal or Hell mode, and sends the
 * play request when the player starts. SetDeckInfo must be called first. It caches the user's
 * progress and both modes' stage table rows for the deck's most recent stage, then fills the
 * labels, the reward and monster grids and the support slots. The mode buttons set _StageInfo and
 * then call ChangeMode, which switches _Mode and refreshes labels and grids from whichever stage
 * row is current. Content-updater events for play-count purchases and support-team selection
 * refresh the screen only when they carry this dialog's deck.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using Utility;
using ExcelData;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_IndunReady_Normal")]
	public class UIDialog_InGame_IndunReady_Normal : UIDialogBase
	{
		/// <summary>
		/// Selects which stage row and which progress record the dialog reads; entering Hell is
		/// gated by summoner level in OnButton_HellMode and by a stage clear in UpdateUI.
		/// </summary>
		public enum ModeType
		{
			Normal,
			Hell
		}

		[SerializeField]
		private GameObject _Group_HellMode;
		[SerializeField]
		private GameObject _Group_NormalMode;
		[SerializeField]
		private UILabel _Label_IndunName;
		[SerializeField]
		private UILabel _Label_IndunDesc;
		[SerializeField]
		private UILabel _Label_StageName;
		[SerializeField]
		private UILabel _Label_ChancesLeft;
		[SerializeField]
		private UIButton _Button_ChanceBuy;
		[SerializeField]
		private UIButton _Button_NormalMode;
		/// <summary>
		/// Index 0 is shown while Normal is the active mode and index 1 while it is not, so the
		/// array needs at least two entries.
		/// </summary>
		[SerializeField]
		private UISprite[] _Sprite_NormalMode;
		[SerializeField]
		private UIButton _Button_HellMode;
		/// <summary>
		/// Same two-entry layout as _Sprite_NormalMode: index 0 marks Hell as active, index 1 marks
		/// it inactive.
		/// </summary>
		[SerializeField]
		private UISprite[] _Sprite_HellMode;
		[SerializeField]
		private UIGrid _Grid_RewardItem;
		[SerializeField]
		private GameObject _Prefab_RewardItem;
		[SerializeField]
		private UILabel _Label_BattlePower_Recommend;
		[SerializeField]
		private UILabel _Label_BattlePower;
		[SerializeField]
		private UIGrid _Grid_Monster;
		[SerializeField]
		private GameObject _Prefab_Monster;
		[SerializeField]
		private UIGrid _Grid_HeroSupport;
		[SerializeField]
		private GameObject _Prefab_HeroSupport;
		[SerializeField]
		private GameObject _Group_GuideAlarm;

		/// <summary>
		/// Its IndunID and RecentStageID are the keys for every progress and table lookup in this
		/// dialog.
		/// </summary>
		DeckInfo _DeckInfo;
		/// <summary>
		/// Null when the user has no progress record for this dungeon; UpdateUI then shows table
		/// limits and keeps the Hell button disabled.
		/// </summary>
		IndunInfo _IndunInfo;
		/// <summary>
		/// Progress for the recent stage in the current mode; the mode buttons reload it with the
		/// hell flag false or true.
		/// </summary>
		StageInfo _StageInfo;
		/// <summary>
		/// Own-deck support choice; UpdateSupportTeam uses it ahead of the friend team when both
		/// are set, and null in both means empty support slots.
		/// </summary>
		DeckInfo _SupportMyTeamInfo;
		FriendInfo _SupportFriendTeamInfo;
		Data_StageInstanceDungeon _StageIndunData;
		Data_StageInfoBase _StageDataNormal;
		Data_StageInfo_Normal _StageDataHell;
		/// <summary>
		/// Points at either _StageDataNormal or _StageDataHell and is what every stage-dependent
		/// label and grid reads.
		/// </summary>
		Data_StageInfoBase _StageData;
		ModeType _Mode = ModeType.Normal;

		/// <summary>
		/// Resets to Normal mode and clears any support choice, so reopening the dialog for another
		/// deck does not carry the previous selection over.
		/// </summary>
		public void SetDeckInfo(DeckInfo deckInfo)
		{
			_Mode = ModeType.Normal;
			_DeckInfo = deckInfo;
			_IndunInfo = NetDataContainer.UserInfo.Indun_InfoList.Find (deckInfo.IndunID);
			_StageInfo = (_IndunInfo != null) ? _IndunInfo.GetStageInfo (deckInfo.RecentStageID, false) : null;
			_SupportMyTeamInfo = null;
			_SupportFriendTeamInfo = null;

			_StageIndunData = DataManager.Data_StageInstanceDungeon.Find (deckInfo.IndunID);
			_StageDataNormal = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
			_StageDataHell = DataManager.Data_StageInfo_NormalHell.Find(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));

			// UpdateUI must run before the grid builders because it assigns _StageData, which they
			// read.
			UpdateUI ();
			UpdateRewardItems ();
			UpdateMonster ();
			UpdateSupportTeam ();
		}

		public override void UpdateUI()
		{
			// Reward and monster lists are not rebuilt here; ChangeMode rebuilds them after a
			// mode switch.
			_StageData = (_Mode == ModeType.Normal) ? _StageDataNormal : _StageDataHell;

			_Group_HellMode.SetActive (_Mode == ModeType.Hell);
			_Group_NormalMode.SetActive (_Mode == ModeType.Normal);
			_Label_IndunName.text = DataManager.GetString (_StageIndunData.Name);
			_Label_IndunDesc.text = DataManager.GetString (_StageIndunData.Desc);
			// The stage title is formatted with the deck's RecentStageID as its argument.
			_Label_StageName.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_7"), _DeckInfo.RecentStageID);

			// With progress, Normal shows a fixed string and hides the buy button, while Hell
			// shows remaining tickets over the Hell row's limit; for example RemainTicketCount 0
			// with LimitPlayCount 3 formats 0 and 3 and shows the buy button.
			if (_StageInfo != null) {
				if (_Mode == ModeType.Normal) {
					_Label_ChancesLeft.text = DataManager.GetString ("IDS_DUNGEONENTRANCE_title_2");
					_Button_ChanceBuy.gameObject.SetActive (false);
				} else {
					_Label_ChancesLeft.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_12"), _StageInfo.RemainTicketCount, _StageDataHell.LimitPlayCount);
					_Button_ChanceBuy.gameObject.SetActive (_StageInfo.RemainTicketCount <= 0);
				}
			} 
			else {
				if (_Mode == ModeType.Normal) {
					_Label_ChancesLeft.text = DataManager.GetString("IDS_DUNGEONENTRANCE_title_2");
				} 
				else {
					_Label_ChancesLeft.text = string.Format(DataManager.GetString("IDS_DUNGEONENTRANCE_title_12"), _StageData.LimitPlayCount, _StageData.LimitPlayCount);
				}
				_Button_ChanceBuy.gameObject.SetActive(false);
			}

			// The active mode's button loses its collider so it cannot be pressed again, and its
			// index-0 sprite marks it as selected.
			_Button_HellMode.collider.enabled = (_Mode != ModeType.Hell);
			_Sprite_HellMode [0].gameObject.SetActive (_Mode == ModeType.Hell);
			_Sprite_HellMode [1].gameObject.SetActive (_Mode != ModeType.Hell);

			_Button_NormalMode.collider.enabled = (_Mode != ModeType.Normal);
			_Sprite_NormalMode [0].gameObject.SetActive (_Mode == ModeType.Normal);
			_Sprite_NormalMode [1].gameObject.SetActive(_Mode != ModeType.Normal);

			// Both numbers use the "N0" format, which adds group separators and no decimals, so
			// 12345 shows as 12,345 under a culture that groups with commas.
			int battlePower = GetDeckBattlePower();
			_Label_BattlePower_Recommend.text = _StageData.UIRecommendBattlePower.ToString("N0");
			_Label_BattlePower.text = battlePower.ToString("N0");

			// The Hell button is enabled only when the current _StageInfo records at least one
			// clear.
			if (_StageInfo != null) {
				Utililty.SetButtonEnable(_StageInfo.TotalStageClearCount > 0, _Button_HellMode);
			} 
			else {
				Utililty.SetButtonEnable(false, _Button_HellMode);
			}

			// 가이드 퀘스트
			if( QuestConditionDictionary.CanStartGuideQuest(4011) 
			   && _IndunInfo != null && _IndunInfo.TotalNoramlStageClearCount > 0 )
			{
				_Group_GuideAlarm.SetActive(true);
			}
			else
			{
				_Group_GuideAlarm.SetActive(false);
			}
		}

		/// <summary>
		/// Sums Stat.CalcBattlePower over the deck's heroes, with stats built from
		/// NetDataContainer.Item_InfoList; IDs of 0 or below are empty slots, so a list {5, 0, 7}
		/// adds the power of two heroes.
		/// </summary>
		int GetDeckBattlePower()
		{
			int battlePower = 0;
			for (int i=0; i<_DeckInfo.HeroIdList.Length; ++i)
			{
				if (_DeckInfo.HeroIdList[i] <= 0)
					continue;

				HeroInfo heroInfo = NetDataContainer.GetHeroInfo (_DeckInfo.HeroIdList [i]);

				var heroStatArray = HeroStat.GetHeroStat (heroInfo, NetDataContainer.Item_InfoList, true);
				battlePower += Stat.CalcBattlePower (heroStatArray);
			}
			return battlePower;
		}

		/// <summary>
		/// Leaves _StageInfo and the support slots as they are, so callers must set _StageInfo
		/// first and rebuild support slots themselves if needed.
		/// </summary>
		public void ChangeMode(ModeType type)
		{
			_Mode = type;

			UpdateUI ();
			UpdateRewardItems ();
			UpdateMonster ();
		}

		/// <summary>
		/// The template is moved out from under the grid first, so the loop that despawns grid
		/// children cannot take the template with it.
		/// </summary>
		void UpdateRewardItems()
		{
			_Prefab_RewardItem.transform.parent = transform;

			int numOfChild = _Grid_RewardItem.transform.childCount;
			// The child count is read once before the loop, and DetachChildren then unparents
			// whatever is still attached to the grid before the refill.
			for (int i=0; i<numOfChild; ++i) {
				Entity.Despawn (_Grid_RewardItem.transform.GetChild (0));
			}
			_Grid_RewardItem.transform.DetachChildren ();

			// The template is active only while copies are spawned from it and is hidden again
			// after the loop.
			_Prefab_RewardItem.gameObject.SetActive(true);
			// Item IDs and grades are comma-separated and matched by index, so the grade list
			// needs an entry for each item ID; with "101,102,103" the first three of the eight
			// slots get items and the other five are set empty, and entries past the eighth are
			// not shown.
			string[] split = _StageData.UIRewardItems.Split(',');
			string[] gradeSplit = _StageData.UIRewardItemsGrade.Split(',');
			for (int i = 0; i < 8; ++i) {
				GameObject go = Entity.Spawn (_Prefab_RewardItem.transform).gameObject;
				UIWidget_Slot_Item slot = go.GetComponent<UIWidget_Slot_Item>();
				// Each copy is reparented and its scale and position reset so that Reposition at
				// the end lays it out in the grid.
				slot.transform.parent = _Grid_RewardItem.transform;
				slot.transform.localScale = Vector3.one;
				slot.transform.localPosition = Vector3.zero;
				if (split.Length <= i) {
					slot.SetEmpty(true);
				}
				else {
					slot.InitItemInfo(int.Parse(split[i]), int.Parse(gradeSplit[i]), 0);
				}
			}
			_Prefab_RewardItem.gameObject.SetActive(false);
			_Grid_RewardItem.Reposition ();
		}

		/// <summary>
		/// Same clear, spawn and reposition steps as UpdateRewardItems, with eight slots filled
		/// from the comma-separated monster IDs and the rest initialised empty.
		/// </summary>
		void UpdateMonster()
		{
			_Prefab_Monster.transform.parent = transform;

			int numOfChild = _Grid_Monster.transform.childCount;
			for (int i=0; i<numOfChild; ++i) {
				Entity.Despawn (_Grid_Monster.transform.GetChild (0));
			}
			_Grid_Monster.transform.DetachChildren ();

			_Prefab_Monster.gameObject.SetActive(true);
			string[] split = _StageData.UIMonsters.Split(',');
			for (int i = 0; i < 8; ++i) {
				GameObject go = Entity.Spawn (_Prefab_Monster.transform).gameObject;
				UIWidget_Slot_Monster slot = go.GetComponent<UIWidget_Slot_Monster>();
				slot.transform.parent = _Grid_Monster.transform;
				slot.transform.localScale = Vector3.one;
				slot.transform.localPosition = Vector3.zero;
				if (split.Length <= i)
					slot.InitEmpty();
				else
					slot.InitInfo(int.Parse(split[i]));
			}
			_Prefab_Monster.gameObject.SetActive(false);
			_Grid_Monster.Reposition ();
		}

		/// <summary>
		/// Builds four support slots by the same clear and spawn steps: an own support deck fills
		/// them by deck slot index, a friend team fills them by list position, and a friend list
		/// shorter than four leaves the remaining slots empty.
		/// </summary>
		void UpdateSupportTeam()
		{
			_Prefab_HeroSupport.transform.parent = transform;

			int numOfChild = _Grid_HeroSupport.transform.childCount;
			for (int i=0; i<numOfChild; ++i) {
				Entity.Despawn (_Grid_HeroSupport.transform.GetChild (0));
			}
			_Grid_HeroSupport.transform.DetachChildren ();

			_Prefab_HeroSupport.gameObject.SetActive(true);
			for (int i = 0; i < 4; ++i)
			{
				GameObject go = Entity.Spawn (_Prefab_HeroSupport.transform).gameObject;
				UIWidget_Slot_Hero slot = go.GetComponent<UIWidget_Slot_Hero>();
				slot.transform.parent = _Grid_HeroSupport.transform;
				slot.transform.localScale = Vector3.one;
				slot.transform.localPosition = Vector3.zero;
				if (_SupportMyTeamInfo == null && _SupportFriendTeamInfo == null)
				{
					slot.InitEmpty();
				}
				else if (_SupportMyTeamInfo != null)
				{
					HeroInfo heroInfo = NetDataContainer.GetHeroInfoByDeckSlot (_SupportMyTeamInfo.ID, i);
					if (heroInfo == null)
					{
						slot.InitEmpty();
					}
					else 
					{
						slot.Init (heroInfo);
					}
				}
				else if (_SupportFriendTeamInfo != null)
				{
					if (i >= _SupportFriendTeamInfo.HeroInfoList.Count)
					{
						slot.InitEmpty();
					}
					else
					{
						slot.Init(_SupportFriendTeamInfo.HeroInfoList[i]);
					}
				}
			}
			_Prefab_HeroSupport.gameObject.SetActive(false);
			_Grid_HeroSupport.Reposition ();
		}
		#region CALLBACK_UIDIALOG
		/// <summary>
		/// Checks run in order: the deck needs at least one battle hero, and in Hell mode a ticket
		/// must remain and the normal-mode progress for this stage must show a clear; any failure
		/// logs an error and sends nothing.
		/// </summary>
		public void OnButton_StartGame()
		{
			if (0 >= NetDataContainer.GetBattleHeroCount (_DeckInfo)) {
				Debug.LogError ("전투 불가능 덱");
				return;
			} else {
				if (_Mode == ModeType.Hell) {
					if (_StageInfo != null && _StageInfo.RemainTicketCount <= 0) {
						Debug.LogError ("티켓없음");
						return;
					} else {
						StageInfo temp = _IndunInfo.GetStageInfo (_StageData.StageId, false);
						if (temp == null || temp.TotalStageClearCount <= 0) {
							Debug.LogError ("노말 모드를 클리어 하지 않음");
							return;
						}
						
					}				
				}
			}

			// 서포터 덱 id 설정 
			// 친구에서 설정됨.
			long friendUID = (_SupportFriendTeamInfo != null) ? _SupportFriendTeamInfo.FriendUID : 0;

			// A friend UID of 0 and a deck ID of -1 are the values sent when no support of that
			// kind is chosen.
			int supportDeckID = (_SupportMyTeamInfo != null) ? _SupportMyTeamInfo.ID : -1;

			// Stage IDs below 2 always start at 1; a higher ID starts at that stage only if the
			// deck has a Deck_IndunInfo entry for this dungeon, so stage 5 with an entry starts at
			// 5 and without one starts at 1.
			int startingPoint = _StageData.StageId;
			if( startingPoint < 2 ) {
				UIEventCallback.EventCall(UIEvent.PlayIndun, _DeckInfo, 1, _Mode == ModeType.Hell, friendUID, supportDeckID);
			}
			else {
				Deck_IndunInfo indunInfo = _DeckInfo.Deck_IndunInfoList.Find(i => i.IndunID == _DeckInfo.IndunID);

				// 플레이한 덱이던.
				if( indunInfo != null )
					UIEventCallback.EventCall(UIEvent.PlayIndun, _DeckInfo, startingPoint, _Mode == ModeType.Hell, friendUID, supportDeckID);
				// 1-1 아니면 시작 못한다.
				else
					UIEventCallback.EventCall(UIEvent.PlayIndun, _DeckInfo, 1, _Mode == ModeType.Hell, friendUID, supportDeckID);
			}

		}

		/// <summary>
		/// Sends the deck back to camp before hiding this dialog.
		/// </summary>
		public void OnButton_Back()
		{
			UIEventCallback.EventCall (UIEvent.DeckGoCamp, _DeckInfo);
			Hide ();
		}

		/// <summary>
		/// Reloads normal progress, since _StageInfo may still hold the Hell record from an earlier
		/// switch.
		/// </summary>
		public void OnButton_NormalMode()
		{
			_StageInfo = _IndunInfo.GetStageInfo (_DeckInfo.RecentStageID, false);
			_StageData = _StageDataNormal;
			ChangeMode (ModeType.Normal);
		}

		/// <summary>
		/// Below the summoner level read from the Unlock_HellMode game setting, the press is
		/// ignored with no message; the setting's value must parse as an int.
		/// </summary>
		public void OnButton_HellMode()
		{
			// 1. 서머너 레벨 제한
			int summonerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
			int hellModeReqLv = int.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.Unlock_HellMode).Value);

			if( summonerLv < hellModeReqLv ){
				return;
			}
			
			_StageInfo = _IndunInfo.GetStageInfo (_DeckInfo.RecentStageID, true);
			_StageData = _StageDataHell;
			ChangeMode (ModeType.Hell);

			// ChangeMode does not rebuild support slots, so this refresh is done here; the support
			// selection itself is kept.
			UpdateSupportTeam();

			// 가이드 퀘스트
			if( QuestConditionDictionary.CanStartGuideQuest(4011) 
			   && _IndunInfo != null && _IndunInfo.TotalNoramlStageClearCount > 0 )
			{
				_Group_GuideAlarm.SetActive(false);
				UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4011);
			}
		}

		/// <summary>
		/// The popup's result comes back through the Deck_SupportTeamSelect event handled below,
		/// not through a return value.
		/// </summary>
		public void OnButton_Support()
		{
			UIScreen_Popup.Show<UIPopupDialog_BattleDeck_SelectSupportTeam>("UIPopupDialog_BattleDeck_SelectSupportTeam", false, 
			                                                                (dlg) => {
				dlg.InitInfo(_DeckInfo);
			});
		}

		/// <summary>
		/// The Hell flag tells the purchase popup which mode's play count to buy; completion
		/// arrives as the Deck_BuyPlayCount event.
		/// </summary>
		public void OnButton_BuyPlayCount()
		{
			UIScreen_Popup.Show<UIPopupDialog_BattleDeck_BuyPlayCount>("UIPopupDialog_BattleDeck_BuyPlayCount", false, 
			                                                           (dlg) => {
				dlg.InitInfo(_DeckInfo, _Mode == ModeType.Hell);
			});
		}
		#endregion

		#region CALLBACK_UI_CONTENTS_UPDATER
		/// <summary>
		/// Both handlers are registered under this gameObject, so the single Remove call in
		/// OnRemoveContentsUpdater drops them together.
		/// </summary>
		protected override void OnAddContentsUpdater ()
		{
			UIContentsUpdater.Add (Contents_BattleDeck.Event.Deck_BuyPlayCount, gameObject, new UIContentsUpdater.CallbackFunction (OnEvent_Deck_BuyPlayCount));
			UIContentsUpdater.Add (Contents_BattleDeck.Event.Deck_SupportTeamSelect, gameObject, new UIContentsUpdater.CallbackFunction (OnEvent_Deck_SupportTeamSelect));
		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		/// <summary>
		/// args[0] is the deck the purchase applied to; events for other decks are ignored, and a
		/// match refreshes only the labels.
		/// </summary>
		private void OnEvent_Deck_BuyPlayCount(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			if (deckInfo.ID != _DeckInfo.ID) {
				return;
			}

			UpdateUI ();
		}

		/// <summary>
		/// args[0] is the target deck, args[1] an own support deck and args[2] a friend team; both
		/// choices are stored as given and the support slots are rebuilt.
		/// </summary>
		private void OnEvent_Deck_SupportTeamSelect(params object[] args)
		{
			DeckInfo deckInfo = (DeckInfo)args[0];
			DeckInfo supportDeckInfo1 = (DeckInfo)args[1];
			FriendInfo supportDeckInfo2 = (FriendInfo)args[2];
			if (deckInfo.ID != _DeckInfo.ID) {
				return;
			}
			_SupportMyTeamInfo = supportDeckInfo1;
			_SupportFriendTeamInfo = supportDeckInfo2;
			UpdateUI ();
			UpdateSupportTeam();
		}
		#endregion
	}
}
