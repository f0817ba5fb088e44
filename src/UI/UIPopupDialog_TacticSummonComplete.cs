/*
 * Shows a summoned tactic in a slot widget until OK closes the popup. InitInfo stores the tactic
 * and UpdateUI fills the slot, skipping when nothing is set. The tutorial update subscription
 * lasts as long as the popup's gameObject.
 */
using UnityEngine;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupTactic/UIPopupDialog_TacticSummonComplete")]
	public class UIPopupDialog_TacticSummonComplete : UIPopupDialog 
	{
		[SerializeField] private UIWidget_Slot_Tactic 	_Widget_SlotInfo;

		private NetCommon.TacticInfo _Info;
		
		public void InitInfo(NetCommon.TacticInfo info)
		{
			_Info = info;
			
			UpdateUI();
		}

		public override void UpdateUI ()
		{
			if(_Info == null) {
				return;
			}

			_Widget_SlotInfo.Init(_Info);
		}


		public void OnButton_Ok() {
			Hide();
		}

		protected override void OnAddContentsUpdater ()
		{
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
	}
}
