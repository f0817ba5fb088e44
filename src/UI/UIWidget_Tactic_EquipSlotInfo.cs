/*
 * One equipped-tactic slot: it shows a blank sprite when empty, or the tactic's slot with a
 * level-up alarm when filled. The parent dialog and slot ID come through InitDeckInfo and the
 * tactic through InitTacticInfo, and each call refreshes the display. The select button sends
 * TacticID to the parent's OnChangeSelected, and item changes refresh the alarm.
 */
using UnityEngine;

namespace UI
{
	public class UIWidget_Tactic_EquipSlotInfo : UIWidgetBase {

		[SerializeField] UIWidget_Slot_Tactic _Widget_SlotInfo;
		[SerializeField] private UISprite	_Sprite_Selected;
		[SerializeField] private UISprite	_Sprite_Blank;
		[SerializeField] private UIButton	_Button_Select;
		
		NetCommon.TacticInfo _Info = null;
		int 				_SlotID;
		UIPopupDialog_TacticSwitch _ParentDialog;

		
		protected override void OnStartUI ()
		{
		}
		
		protected override void OnShowUI ()
		{
			UpdateUI();
		}
		
		public override void UpdateUI()
		{
			 _Sprite_Blank.gameObject.SetActive( _Info == null ? true : false);
			_Widget_SlotInfo.gameObject.SetActive( _Info == null ? false : true);
			if(_Info!=null) 
			{
				_Widget_SlotInfo.Init(_Info);
				UpdateAlarm();
			}
		}

		private void UpdateAlarm()
		{
			if (_Info == null) {
				return;
			}
			// The alarm follows StateChecker.CanLevelUpTactic for this tactic's ID.
			_Widget_SlotInfo.SetAlarm (NetCommon.StateChecker.CanLevelUpTactic (_Info.ID, false));
		}

		public void InitDeckInfo(UIPopupDialog_TacticSwitch parent, int slotID)
		{
			_SlotID = slotID;
			_ParentDialog = parent;
			UpdateUI();
		}
		
		public void InitTacticInfo(NetCommon.TacticInfo info)
		{
			_Info = info;
			UpdateUI();
		}
		
		public void SetSelectedState(bool s)
		{
			_Sprite_Selected.gameObject.SetActive(s);
		}
		
		public bool IsSelectedState()
		{
			// activeInHierarchy reads false whenever this widget or a parent is inactive, even
			// after SetSelectedState(true).
			return _Sprite_Selected.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Passes the equipped tactic ID to OnChangeSelected, which treats its argument as a
		/// tactic ID.
		/// </summary>
		public void OnButton_Select()
		{
			_ParentDialog.OnChangeSelected(TacticID);
		}

		public int TacticID
		{
			// Returns -1 when the slot holds no tactic.
			get { return (_Info != null ? _Info.ID : -1); }
		}
		
		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}	
		
		public void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			UpdateUI();
		}
		
		
	}
}
