/*
 * Shows the entry screen for one deck's instance dungeon with no mode choice, and starts play at
 * stage 1. SetDeckInfo looks up the user's progress and the stage table row for the deck's most
 * recent stage, then calls UpdateUI. Each UpdateUI call fills the labels and rebuilds the reward
 * and monster grids. Starting is refused when the deck has no battle hero or its tickets are
 * spent, and a guide event can press the start button through the content updater.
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
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_IndunReady_Special")]
	public class UIDialog_InGame_IndunReady_Special : UIDialogBase
	{
		[SerializeField]
		private UILabel _Label_IndunName;
		[SerializeField]
		private UILabel _Label_IndunDesc;
		[SerializeField]
		private UILabel _Label_BestScore;
		[SerializeField]
		private UIGrid _Grid_RewardItem;
		[SerializeField]
		private GameObject _Prefab_RewardItem;
		[SerializeField]
		private GameObject _Group_ChancesLeft;	// 도전 가능 횟수...에 관련되어 있다. 현재는 표시를 해주지 않는게 맞는 것 같다.
		[SerializeField]
		private UILabel _Label_ChancesLeft;
		[SerializeField]
		private GameObject _Group_TimeLimit;	// 시간제한...에 관련되어 있다. 현재는 표시를 해주지 않는게 맞는 것 같다.
		[SerializeField]
		private UILabel _Label_TimeLimit;
		[SerializeField]
		private UILabel _Label_BattlePower_Recommend;
		[SerializeField]
		private UILabel _Label_BattlePower;
		[SerializeField]
		private UIGrid _Grid_Monster;
		[SerializeField]
		private GameObject _Prefab_Monster;
		[SerializeField]
		private UIButton _Button_Play;

		DeckInfo _DeckInfo;
		/// <summary>
		/// Null when the user has no progress record for this dungeon; StageInfo is looked up only
		/// when it exists.
		/// </summary>
		IndunInfo _IndunPlayInfo;
		StageInfo _StageInfo;
		Data_StageInstanceDungeon _StageIndunData;
		Data_StageInfoBase _StageData;
		int _DailyNormalPlayCount;

		/// <summary>
		/// The progress record and the stage table rows are all found from the deck's IndunID and
		/// RecentStageID.
		/// </summary>
		public void SetDeckInfo(DeckInfo deckInfo)
		{
			_DeckInfo = deckInfo;
			_IndunPlayInfo = NetDataContainer.UserInfo.Indun_InfoList.Find (deckInfo.IndunID);
			if (_IndunPlayInfo != null)
				_StageInfo = _IndunPlayInfo.GetStageInfo (deckInfo.RecentStageID, false);
			
			_StageIndunData = DataManager.Data_StageInstanceDungeon.Find (deckInfo.IndunID);
			_StageData = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
			_DailyNormalPlayCount = 0;
			if (_StageInfo != null)
				_DailyNormalPlayCount = _StageInfo.DailyStagePlayCount;

			UpdateUI ();
		}

		public override void UpdateUI ()
		{
			// Without progress the remaining count is shown as 0 against the table's play limit.
			if (_StageInfo != null) {
				_Label_ChancesLeft.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_12"), _StageInfo.RemainTicketCount, _StageData.LimitPlayCount);
			}
			else {
				_Label_ChancesLeft.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_12"), 0, _StageData.LimitPlayCount);
			}

			// LimitTime is taken as seconds; TimeSpan.ToString gives hh:mm:ss, so 90 shows as
			// 00:01:30.
			TimeSpan ts = TimeSpan.FromSeconds (_StageData.LimitTime);
			_Label_TimeLimit.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_3"), ts.ToString ());

			_Label_IndunName.text = DataManager.GetString (_StageIndunData.Name);
			_Label_IndunDesc.text = DataManager.GetString (_StageIndunData.Desc);
			// The best score is the record's MaxWaveClear, or 0 when there is no progress.
			if (_StageInfo != null) {
				_Label_BestScore.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_13"), _StageInfo.MaxWaveClear.ToString ());
			} 
			else {
				_Label_BestScore.text = string.Format (DataManager.GetString ("IDS_DUNGEONENTRANCE_title_13"), 0);
			}

			int battlePower = GetDeckBattlePower();
			_Label_BattlePower_Recommend.text = _StageData.UIRecommendBattlePower.ToString("N0");
			_Label_BattlePower.text = battlePower.ToString("N0");

			// Unlike the Normal dialog, this dialog rebuilds both grids on every UpdateUI call.
			UpdateRewardItems ();
			UpdateMonster ();
		}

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

		void UpdateRewardItems()
		{
			// The template is moved out from under the grid so the despawn loop below does not
			// remove it.
			_Prefab_RewardItem.transform.parent = transform;
			
			int numOfChild = _Grid_RewardItem.transform.childCount;
			for (int i=0; i<numOfChild; ++i) {
				Entity.Despawn (_Grid_RewardItem.transform.GetChild (0));
			}
			_Grid_RewardItem.transform.DetachChildren ();
			
			_Prefab_RewardItem.gameObject.SetActive(true);
			// Item IDs and grades are comma-separated and matched by index; slots past the listed
			// items are set empty, and the grade list needs an entry for each item ID.
			string[] split = _StageData.UIRewardItems.Split(',');
			string[] gradeSplit = _StageData.UIRewardItemsGrade.Split(',');
			for (int i = 0; i < 8; ++i) {		// 아이템 칸을 8개씩 만들어 준다.
				GameObject go = Entity.Spawn (_Prefab_RewardItem.transform).gameObject;
				UIWidget_Slot_Item slot = go.GetComponent<UIWidget_Slot_Item>();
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
		/// Same steps as UpdateRewardItems, filling eight slots from the comma-separated monster
		/// IDs and setting the rest empty.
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

		#region CALLBACK_UIDIALOG
		/// <summary>
		/// A deck without a battle hero returns silently, and spent tickets show a talk bubble at
		/// the play button with a notice string; the ticket check applies only when both the
		/// progress record and the stage info exist.
		/// </summary>
		public void OnButton_StartGame()
		{
			if (0 >= NetDataContainer.GetBattleHeroCount (_DeckInfo)) {
				return;
			}
		
			if (_IndunPlayInfo != null && _StageInfo != null && _StageInfo.RemainTicketCount <= 0) {
				 UITalkInfoList.TalkInfo talkInfo = Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_SummonerLv;
				 PlayTalkWithMessage( Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_SummonerLv, DataManager.GetString( "IDS_BTNNOTICE_7" ), _Button_Play.transform);
				return;
			}

			// Always starts at stage 1 in non-Hell mode with no friend (0) and no support deck
			// (-1).
			UIEventCallback.EventCall(UIEvent.PlayIndun, _DeckInfo, 1, false, (long)0, -1);
		}
		
		public void OnButton_Back()
		{
			UIEventCallback.EventCall (UIEvent.DeckGoCamp, _DeckInfo);
			Hide ();
		}
		#endregion

		#region CALLBACK_UI_CONTENTS_UPDATER
		protected override void OnAddContentsUpdater ()
		{
			// Only the guide event is registered; Remove in OnRemoveContentsUpdater drops it by
			// gameObject.
			UIContentsUpdater.Add( Contents_Guide.Event.Guide_UIEvent, gameObject, new UIContentsUpdater.CallbackFunction( OnEvent_Guide_UIEvent ) );

		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		/// <summary>
		/// args[0] is a boxed int cast to the guide enum; only the matching start-game event
		/// presses the start button.
		/// </summary>
		private void OnEvent_Guide_UIEvent(params object[] args)
		{
			Contents_Guide.GuideUIEvent	guideEvent = (Contents_Guide.GuideUIEvent)((int)args[0]);
			if( Contents_Guide.GuideUIEvent.UIEvent_4005_OnButton_StartGame == guideEvent ){
				OnButton_StartGame();
			}
		}
		#endregion
	}
}
