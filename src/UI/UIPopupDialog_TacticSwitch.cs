/*
 * A popup for choosing which owned tactic to put into a given slot. InitDeckInfo records the slot
 * ID and the user's tactic list. UpdateUI then spawns one widget per tactic not already in a slot
 * and shows an empty label when none remain. A child widget's choice calls OnChangeSelected, which
 * raises TacticSwitch with the slot and tactic ID and closes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupTactic/UIPopupDialog_TacticSwitch")]
	public class UIPopupDialog_TacticSwitch : UIDialogBase 
	{
		/// <summary>
		/// Widgets spawned by CreateInfoSlot, despawned and cleared on every rebuild.
		/// </summary>
		private List<UIWidget_Tactic_SwitchChangeSlotInfo> _ChangeList = new List<UIWidget_Tactic_SwitchChangeSlotInfo>();
		
		[SerializeField] private UITable		_Grid_ChangeSlot;					// 교체할 목록 대상 리스트 
		[SerializeField] private GameObject		_Prefab_Widget_SwitchChangeInfo;	// 전술 교체 프리팹
		
		[SerializeField] private UILabel		_Label_Empty;
		
		NetCommon.Tactic_InfoList _TacticInfoList;
		
		int _SlotID;

		public void InitDeckInfo(int slotID)
		{
			_SlotID = slotID;
			
			_TacticInfoList = NetCommon.NetDataContainer.Tactic_InfoList;
			// Parenting the template to the dialog keeps it out of the grid's direct children, so
			// DetachChildren and Reposition act only on spawned copies.
			_Prefab_Widget_SwitchChangeInfo.transform.parent = this.transform;
			_Prefab_Widget_SwitchChangeInfo.SetActive(false);
			UpdateUI();
		}

		public override void UpdateUI()
		{
			_Prefab_Widget_SwitchChangeInfo.SetActive(false);
			
			CreateChangeList();

			// The empty label shows only when no unslotted tactic was found.
			_Label_Empty.gameObject.SetActive(_ChangeList.Count == 0);
		}
		
		private void RemoveInvenList()
		{
			for(int i=0; i<_ChangeList.Count; ++i) {
				Entity.Despawn(_ChangeList[i].transform);
			}
			
			_ChangeList.Clear();
			
			_Grid_ChangeSlot.transform.DetachChildren();
		}
		
		public void OnSelected(int slotID)
		{
			_SlotID = slotID;
			
			UpdateUI();
		}
		
		public void OnChangeSelected(int tacticID)
		{
			// The tactic ID can be 0 from a widget's delete button and is passed on unchanged.
			UIEventCallback.EventCall(UIEvent.TacticSwitch, _SlotID, tacticID);
			
			Hide();
		}

		private void CreateChangeList()
		{
			RemoveInvenList();
			for(int i=0; i<_TacticInfoList.InfoList.Count; ++i) {
				// Tactics already in any slot are skipped, so the list offers only unslotted ones.
				if(_TacticInfoList.FindInSlotList(_TacticInfoList.InfoList[i].ID)) {
					continue;
				}
				
				CreateInfoSlot(i, _TacticInfoList.InfoList[i]);
			}

			_Grid_ChangeSlot.Reposition();
		}
		
		private void CreateInfoSlot(int index, NetCommon.TacticInfo info)
		{
			// The template is active only during the clone, as in the tactic info dialog.
			_Prefab_Widget_SwitchChangeInfo.SetActive(true);
			
			GameObject widgetObject = Entity.Spawn(_Prefab_Widget_SwitchChangeInfo.transform).gameObject;
			UIWidget_Tactic_SwitchChangeSlotInfo widget = widgetObject.GetComponent<UIWidget_Tactic_SwitchChangeSlotInfo>();
	
			widget.InitInfo(this, info);
			widget.transform.parent = _Grid_ChangeSlot.transform;
			widget.transform.localScale = Vector3.one;
			widget.transform.localPosition = Vector3.zero;
			
			_ChangeList.Add(widget);
			
			_Prefab_Widget_SwitchChangeInfo.SetActive(false);
		}
		
		public void OnButton_Back()
		{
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
