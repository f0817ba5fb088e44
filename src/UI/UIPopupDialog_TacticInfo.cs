/*
 * Shows one selected tactic's details beside a list of tactics to pick from, and drives its
 * research (level-up) controls. InitDeckInfo stores the caller, deck and selection, then UpdateUI
 * rebuilds the list, loads the current and next-level stat rows, and fills the slot, fragment
 * count and screenshot. UpdateReserch then picks one of three button states from the tactic's
 * completion time. While research runs, a once-per-second invoke refreshes progress and price
 * until the time passes and UpdateUI runs again. Item, money and level-up events all lead back to
 * UpdateUI, and OnTacticSelected re-enters InitDeckInfo with the same caller and deck.
 */
using UnityEngine;
using NetCommon;
using System;
using System.Collections.Generic;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupTactic/UIPopupDialog_TacticInfo")]
	public class UIPopupDialog_TacticInfo : UIDialogBase 
	{
		/// <summary>
		/// Widgets spawned into the grid by CreateTacticInfoSlot; RemoveTacticList despawns exactly
		/// these before each rebuild.
		/// </summary>
		private List<UIWidget_Tactic_TacticListInfo> _TacticList = new List<UIWidget_Tactic_TacticListInfo>();

		[SerializeField] private GameObject		_EffectIcon_ResearchComplete;
		[SerializeField] private UIWidget_Slot_Tactic _Widget_Slot;
		[SerializeField] private UITexture		_Texture_ScreenShot;

		[SerializeField] private UILabel		_Label_FragmentCount;

		[SerializeField] private UIProgressBar	_Progress_Research;
		[SerializeField] private UILabel		_Label_ResearchTime;

		[SerializeField] private UIButton	_Button_Research;
		[SerializeField] private UIButton	_Button_ResearchComplete;
		[SerializeField] private UIButton	_Button_ResearchCompleteByRuby;
		[SerializeField] private GameObject	_Effect_ResearchComplete;
		[SerializeField] private UILabel	_Label_ResearchPrice;
		[SerializeField] private UILabel	_Label_ResearchCompleteRubyPrice;
		[SerializeField] private UISprite	_Sprite_AlarmResearch;

		[SerializeField] private UIGrid		_Grid_TacticList;
		[SerializeField] private GameObject	_Prefab_TacticListPrefab;

		/// <summary>
		/// UpdateUI dereferences this without a null check, so it must be set before UpdateUI runs;
		/// the button handlers instead return early on null.
		/// </summary>
		private NetCommon.TacticInfo _TacticSelected = null;
		/// <summary>
		/// Only its nullness is read: non-null builds the list from the user's equipped slots, null
		/// builds it from owned tactics.
		/// </summary>
		private NetCommon.DeckInfo _DeckInfo = null;

		/// <summary>
		/// _Data is the stat row for the current level and _DataNext the row for LV+1, which
		/// supplies the fragment cost, ruby cost and total research time.
		/// </summary>
		ExcelData.Data_LvStatTacticSkill _Data = null;
		ExcelData.Data_LvStatTacticSkill _DataNext = null;
		/// <summary>
		/// Receives the Prev/Next requests by method name through SendMessage.
		/// </summary>
		private UIBase _dlgCall;

		public void InitDeckInfo(UIBase dlgCall, NetCommon.DeckInfo deckInfo, NetCommon.TacticInfo select)
		{
			_dlgCall = dlgCall;
			_DeckInfo = deckInfo;
			_TacticSelected = select;
			// Each fresh init hides the completion effect; only the two completion handlers turn
			// it back on.
			_EffectIcon_ResearchComplete.SetActive(false);
			UpdateUI();
		}

		public override void UpdateUI()
		{
			// 팀덱 -> 자신의소유 택틱
			if(_DeckInfo != null) {
				CreateDeckTacticList();
			}
			// 창고 -> 모든 택틱
			else {
				CreateWarehouseTacticList();
			}
			
			_Data = ExcelData.LvStatCalculator.Data_LvStatTacticSkill(_TacticSelected.ID, _TacticSelected.LV);
			_DataNext = ExcelData.LvStatCalculator.Data_LvStatTacticSkill(_TacticSelected.ID, _TacticSelected.LV + 1);

			_Widget_Slot.Init(_TacticSelected);
			_Widget_Slot.SetShowNextLevelStatMode(true);
			_Label_FragmentCount.text = NetCommon.NetDataContainer.GetItemCount(_Data.Id).ToString("N0");
			// The research alarm sprite shows when TacticAlarmDictionary reports a possible
			// level-up for this row's Id.
			_Sprite_AlarmResearch.gameObject.SetActive (TacticAlarmDictionary.CanLevelUp (_Data.Id));

			// The texture path ends in the tactic ID, e.g. ID 12 loads ".../TacticScreenShot/12".
			Utililty.SetBigSprite(_Texture_ScreenShot, "Big Icon Textures/TacticScreenShot/" + _TacticSelected.ID.ToString(), false);
			
			UpdateReserch();
		}

		private void UpdateReserch()
		{
			// Cancelling first stops repeated UpdateUI calls from stacking several once-per-second
			// timers.
			CancelInvoke("ReserchTimerInvoke");

			// A completion time of zero or less means no research is running: the fragment-cost
			// button shows, dimmed by CanLevelUp, and the progress bar is full.
			if(_TacticSelected.LevelUpCompleteTimeSec <= 0) {
				_Progress_Research.value = 1.0f;
				_Label_ResearchTime.text = string.Empty;
				_Label_ResearchPrice.text = _DataNext.Research_ByFragment.ToString("N0");
				_Button_Research.gameObject.SetActive(true);
				Utililty.SetButtonDimmed (TacticAlarmDictionary.CanLevelUp (_TacticSelected.ID), _Button_Research);
				_Button_ResearchComplete.gameObject.SetActive(false);
				_Effect_ResearchComplete.SetActive(false);
				_Button_ResearchCompleteByRuby.gameObject.SetActive(false);
			}
			else {
				// Remaining seconds are the stored completion time minus the current Unix time at
				// DataManager's GMT offset, e.g. 1000 - 940 = 60.
				long lastTimeSec = _TacticSelected.LevelUpCompleteTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
				
				// End Time
				if(lastTimeSec < 0) {
					_Button_ResearchComplete.gameObject.SetActive(true);
					_Effect_ResearchComplete.SetActive(true);
					_Button_ResearchCompleteByRuby.gameObject.SetActive(false);
					Utililty.SetButtonEnable(true, _Button_ResearchComplete);
					_Button_Research.gameObject.SetActive(false);
					
					_Label_ResearchPrice.text = string.Empty;
					_Progress_Research.value = 1.0f;
					_Label_ResearchTime.text = string.Empty;
				}
				else {
					// While research runs, only the ruby instant-complete button shows. Its price
					// starts from _DataNext and each tick overwrites it with PriceChecker's value.
					_Button_Research.gameObject.SetActive(false);
					_Button_ResearchComplete.gameObject.SetActive(false);
					_Button_ResearchCompleteByRuby.gameObject.SetActive(true);
					
					_Label_ResearchCompleteRubyPrice.text = _DataNext.Research_CompleteRuby.ToString("N0");
					_Label_ResearchPrice.text = string.Empty;
					
					// A delay of 0 makes the first tick run at once, then one every second.
					InvokeRepeating("ReserchTimerInvoke", 0, 1);
				}
			}
		}
		private void ReserchTimerInvoke()
		{
			long lastTimeSec = _TacticSelected.LevelUpCompleteTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
			TimeSpan span = TimeSpan.FromSeconds(lastTimeSec);
			
			// Progress is the elapsed share of the next level's ResearchTime, e.g. 900 of 3600
			// seconds left gives 1 - 0.25 = 0.75.
			_Progress_Research.value = 1.0f - (float)lastTimeSec / (float)_DataNext.ResearchTime;
			// Uses TimeSpan's default format, so 3725 seconds shows as 01:02:05.
			_Label_ResearchTime.text = span.ToString();
			
			// End Time
			if(lastTimeSec < 0) {
				UpdateUI();
			}
			
			_Label_ResearchCompleteRubyPrice.text = NetCommon.PriceChecker.GetTacticReserachPrice(_TacticSelected).ToString("N0");
		}

		private void CreateDeckTacticList()
		{
			RemoveTacticList();
			
			// A slot entry of zero or less is empty and skipped; each positive entry is looked up
			// as a tactic ID.
			for(int i=0; i<NetCommon.NetDataContainer.UserInfo.Tactic_InfoList.SlotList.Length; ++i) {
				if(NetCommon.NetDataContainer.UserInfo.Tactic_InfoList.SlotList[i] <= 0) continue;
				
				NetCommon.TacticInfo info = NetCommon.NetDataContainer.GetTacticInfo(NetCommon.NetDataContainer.UserInfo.Tactic_InfoList.SlotList[i]);
				
				CreateTacticInfoSlot(i, info);
			}
			
			// Repositioning once after all spawns lays out the new children in one pass.
			_Grid_TacticList.Reposition();
		}
		private void CreateWarehouseTacticList()
		{
			RemoveTacticList();
			
			var items = MakeWareHouseItemList();
			
			for(int i=0; i<items.Count; ++i) {
				CreateTacticInfoSlot(i, NetCommon.NetDataContainer.GetTacticInfo(items[i].Id));
			}
			
			_Grid_TacticList.Reposition();
		}
		private List<ExcelData.Data_SkillTactic> MakeWareHouseItemList()
		{
			// Starts from all tactic data, keeps the owned entries via OwnedTactic, and orders
			// them with Sort_Tactic_Lv.
			var items = TacticListGenerator.All(false);
			List<ExcelData.Data_SkillTactic> ownItems = TacticListGenerator.OwnedTactic(items, removeList:true);
			
			ownItems.Sort(new Sort_Tactic_Lv());
			
			return ownItems;
		}

		private void CreateTacticInfoSlot(int index, NetCommon.TacticInfo tacticInfo)
		{
			// The template is active only while cloned, so spawned copies start active and the
			// template stays hidden afterwards.
			_Prefab_TacticListPrefab.SetActive(true);
			
			GameObject widgetObject = Entity.Spawn(_Prefab_TacticListPrefab.transform).gameObject;
			UIWidget_Tactic_TacticListInfo widget = widgetObject.GetComponent<UIWidget_Tactic_TacticListInfo>();

			
			// Scale and position are reset after reparenting so the grid transform does not
			// distort the clone; Reposition places it later.
			widget.transform.parent = _Grid_TacticList.transform;
			widget.transform.localScale = Vector3.one;
			widget.transform.localPosition = Vector3.zero;
			widget.InitDeckInfo(this, tacticInfo);
			// This compares references, so the highlight shows only if GetTacticInfo returns the
			// same object as _TacticSelected.
			widget.SetSelected(tacticInfo == _TacticSelected);
			
			_TacticList.Add(widget);
			
			_Prefab_TacticListPrefab.SetActive(false);
		}
		
		private void RemoveTacticList()
		{
			for(int i=0; i<_TacticList.Count; ++i) {
				Entity.Despawn(_TacticList[i].transform);
			}
			_TacticList.Clear();
			
			// Unparents everything left under the grid so Reposition lays out only the widgets
			// spawned next.
			_Grid_TacticList.transform.DetachChildren();
		}

		protected override void OnAddContentsUpdater ()
		{
			// Each subscription is keyed by this gameObject, so OnRemoveContentsUpdater drops all
			// of them in one call.
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
			UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);		
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpStart, gameObject, OnEvent_BattleDeck_Tactic_LvUpStart);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByTime, gameObject, OnEvent_BattleDeck_Tactic_LvUpCompleteByTime);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByRuby, gameObject, OnEvent_BattleDeck_Tactic_LvUpCompleteByRuby);
		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}	

		private void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			UpdateUI();
		}


		private void OnEvent_Alarm_MoneyChanged(params object[] args)
		{
			UpdateUI();
		}
		
		private void OnEvent_BattleDeck_Tactic_LvUpStart(params object[] args)
		{
			UpdateUI();
		}
		private void OnEvent_BattleDeck_Tactic_LvUpCompleteByTime(params object[] args)
		{
			// Switching the effect off then on restarts it even if it was already showing.
			_EffectIcon_ResearchComplete.SetActive(false);
			_EffectIcon_ResearchComplete.SetActive(true);
			
			UpdateUI();
		}
		private void OnEvent_BattleDeck_Tactic_LvUpCompleteByRuby(params object[] args)
		{
			_EffectIcon_ResearchComplete.SetActive(false);
			_EffectIcon_ResearchComplete.SetActive(true);
			
			UpdateUI();
		}

		public void OnButton_Back()
		{
			Hide();
		}
		
		public void OnButton_TacticLevelUp() 
		{
			if (_TacticSelected == null) 
			{
				return;
			}

			// Checks the fragment count against the next level's cost, then CanLevelUp. Any
			// failure returns silently with no message.
			int count = NetCommon.NetDataContainer.GetItemCount (_DataNext.Id);
			if (count < _DataNext.Research_ByFragment) 
			{
				return;
			}

			if (!TacticAlarmDictionary.CanLevelUp (_TacticSelected.ID)) 
			{
				return;
			}
			
			// The confirmation popup, not this dialog, raises the actual TacticLevelUp event.
			UIScreen_Popup.Show<UIPopupDialog_TacticLevelUpStart>("UIPopupDialog_TacticLevelUpStart", false, (UIPopupDialog_TacticLevelUpStart dlg)=>{
				dlg.InitInfo(_TacticSelected);
			});
		}

		public void OnButton_TacticLevelUpComplete() 
		{
			if (_TacticSelected == null) 
			{
				return;
			}
			
			// A listener for this event handles the collection; this dialog refreshes when
			// Tactic_LvUpCompleteByTime arrives.
			UIEventCallback.EventCall(UIEvent.TacticLevelUpCompleteByTime, _TacticSelected);
		}
		
		public void OnButton_TacticLevelUpCompleteByRuby() 
		{
			if (_TacticSelected == null) 
			{
				return;
			}
			
			UIEventCallback.EventCall(UIEvent.TacticLevelUpCompleteByRuby, _TacticSelected);
		}

		public void OnButton_TacticStatInfo() 
		{
			if(_TacticSelected == null) {
				return;
			}
			
			UIScreen_Popup.Show<UIPopupDialog_TacticStatInfo>("UIPopupDialog_TacticStatInfo", false, (UIPopupDialog_TacticStatInfo dlg)=>{
				dlg.InitInfo(_TacticSelected);
			});
		}

		public void OnButton_Prev()
		{
			// Hides first, then asks the caller by method name to step to the previous tactic; the
			// caller needs a method with exactly that name.
			Hide();
			
			if(null != _dlgCall)
			{
				_dlgCall.SendMessage("OnButton_TacticInfo_Prev");
			}
		}
		
		public void OnButton_Next()
		{
			Hide();
			
			if(null != _dlgCall)	
			{
				_dlgCall.SendMessage("OnButton_TacticInfo_Next");
			}
		}
		
		public void OnTacticSelected(NetCommon.TacticInfo info)
		{
			// Passing the same caller and deck keeps the list mode unchanged while the selection
			// moves.
			InitDeckInfo(_dlgCall, _DeckInfo, info);
		}
	}
	
}
