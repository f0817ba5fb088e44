/*
 * One candidate tactic in the switch popup. InitInfo stores the parent and tactic, fills the slot,
 * and enters Normal state, which shows the matching state group and refreshes the upgrade alarm.
 * Select sends the tactic ID to the parent and Delete sends 0.
 */
using UnityEngine;

namespace UI
{
	public class UIWidget_Tactic_SwitchChangeSlotInfo : UIWidgetBase {

		public enum State
		{
			Normal,
		}

		[SerializeField] private GameObject[] 		_StateGroupList;
		[SerializeField] private UIWidget_Slot_Tactic _SlotInfo;

		private State _CurState = State.Normal;

		NetCommon.TacticInfo _Info;
		UIPopupDialog_TacticSwitch _ParentDialog;

		public void InitInfo(UIPopupDialog_TacticSwitch parent, NetCommon.TacticInfo info)
		{
			_ParentDialog = parent;
			_Info = info;
			_SlotInfo.Init (info);
			SetState();
		}

		protected override void OnShowUI()
		{
			UpdateUI();
		}

		private void SetState()
		{
			SetState(UIWidget_Tactic_SwitchChangeSlotInfo.State.Normal);
		}
		
		public void SetState(State state)
		{
			_CurState = state;
			for(int i=0; i<_StateGroupList.Length; ++i) {
				// Only the group whose index equals the enum value stays active; with Normal at 0,
				// that is the first group.
				_StateGroupList[i].SetActive(i == (int)_CurState);
			}
			
			UpdateUI();
		}

		private void UpdateEnchantAlarm()
		{
			if (_Info == null) {
				return;
			}
			
			// The alarm follows TacticAlarmDictionary.HaveUpgrade for this tactic.
			_SlotInfo.SetAlarm (TacticAlarmDictionary.HaveUpgrade (_Info.ID));
		}
		
		public override void UpdateUI()
		{
			switch(_CurState) {
			case State.Normal:
				OnUpdateState_Normal();
				break;
			}
		}
		
		private void OnUpdateState_Normal()
		{
			_SlotInfo.Show();
			
			UpdateEnchantAlarm ();
		}

		public void OnButton_Select()
		{
			if (_Info == null) {
				return;
			}
			_ParentDialog.OnChangeSelected(_Info.ID);
		}
		
		public void OnButton_Delete()
		{
			// Sends 0 as the tactic ID, which the parent forwards unchanged in TacticSwitch.
			_ParentDialog.OnChangeSelected(0);
		}

		protected override void OnAddContentsUpdater ()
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
