/*
 * Shows the dungeon name, time limit and a time-progress slider for a deck's running battle,
 * reading the battle timer every frame. SetDeckInfo must run first, because UpdateUI and Update
 * both return early while no deck is set.
 */
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using ExcelData;
using Utility;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_PlayInfo_Arena")]
	public class UIDialog_InGame_PlayInfo_Arena : UIDialogBase
	{
		[SerializeField]
		private UISlider _Slider_TimeProgress;
		[SerializeField]
		private GameObject _Group_TimerThumb;
		[SerializeField]
		private UILabel _Label_IndunName;
		[SerializeField]
		private UILabel _Label_IndunTimeMax;

		DeckInfo _DeckInfo;
		Data_StageInstanceDungeon _IndunData;
		Data_StageInfoBase _StageData;
		InGame.RPG_Player _RPGPlayer;

		public void SetDeckInfo(DeckInfo deckInfo)
		{
			_DeckInfo = deckInfo;
			_IndunData = DataManager.Data_StageInstanceDungeon.Find (deckInfo.IndunID);
			_StageData = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
			// The battle player for this deck is fetched by deck ID and read later by UpdateUI and
			// Update.
			_RPGPlayer = Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (deckInfo.ID);

			UpdateUI ();
		}
		
		public override void UpdateUI ()
		{
			if (_DeckInfo == null)
				return;

			_Label_IndunName.text = DataManager.GetString (_IndunData.Name);
			// LimitTime is split into minutes and seconds as two-digit fields, so 125 shows as
			// 02:05.
			_Label_IndunTimeMax.text = string.Format ("{0:D2}:{1:D2}", _StageData.LimitTime / 60, _StageData.LimitTime % 60);
			// The timer thumb is hidden when the battle was created in camp mode.
			_Group_TimerThumb.SetActive(!_RPGPlayer.BattleInfo.createInfo.isCampMode);
		}
		
		public void Update()
		{
			if (_DeckInfo == null)
				return;
			// The slider is set each frame from the battle timer divided by the stage time limit.
			_Slider_TimeProgress.value = _RPGPlayer.BattleInfo.battleTimer / _StageData.LimitTime;
		}
		
		#region CALLBACK_UI_CONTENTS_UPDATER
		protected override void OnAddContentsUpdater ()
		{
		}
		
		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}
		#endregion
	}
}
