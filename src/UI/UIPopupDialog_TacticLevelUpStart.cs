/*
 * A confirmation popup for starting research on a tactic's next level. InitInfo loads the LV+1
 * stat row, and UpdateUI shows that row's research duration and fragment cost. OnButton_Research
 * raises TacticLevelUp and closes, but only when enough fragments are held. Money and hero
 * level-up events refresh the labels.
 */
using UnityEngine;
using System;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupTactic/UIPopupDialog_TacticLevelUpStart")]
	public class UIPopupDialog_TacticLevelUpStart : UIPopupDialog 
	{
		[SerializeField] private UILabel		_Label_Price;
		[SerializeField] private UILabel		_Label_Time;
		[SerializeField] private UIButton		_Button_Research;
		
		private NetCommon.TacticInfo _Info;
		
		ExcelData.Data_LvStatTacticSkill _Data = null;
		
		public void InitInfo(NetCommon.TacticInfo info)
		{
			_Info = info;
			
			// Uses the next level's row because the time and cost shown are what the upgrade will
			// take.
			_Data = ExcelData.LvStatCalculator.Data_LvStatTacticSkill(info.ID, info.LV + 1);
					
			UpdateUI();
		}
		public override void UpdateUI ()
		{
			// Until InitInfo runs, events that arrive here return before touching a null _Data.
			if(_Info == null) {
				return;
			}
			
			// E.g. a ResearchTime of 5400 shows as 01:30:00.
			TimeSpan span = TimeSpan.FromSeconds(_Data.ResearchTime);
			_Label_Time.text = span.ToString();

			_Label_Price.text = _Data.Research_ByFragment.ToString("N0");
		}
	
		public void OnButton_Research() {
			int count = NetCommon.NetDataContainer.GetItemCount(_Data.Id);
			// With too few fragments this returns silently and the popup stays open.
			if(count < _Data.Research_ByFragment) {
				return;
			}
			UIEventCallback.EventCall(UIEvent.TacticLevelUp, _Info);

			Hide();
		}
		
		public void OnButton_Cancel() {
			Hide();
		}

		protected override void OnAddContentsUpdater ()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_LvUp, gameObject, OnEvent_BattleDeck_Hero_LvUp);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove(gameObject);
		}	
		
		private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
		{
			Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)args[0];
			int param = (int)args[1];
		}
		
		public void OnEvent_Alarm_MoneyChanged(params object[] args)
		{
			UpdateUI();
		}
		public void OnEvent_BattleDeck_Hero_LvUp(params object[] args)
		{
			UpdateUI();
		}
	}
}
