/*
 * A system dialog that shows a title and message in one of five button layouts. It runs the
 * caller's callbacks when a button is pressed. UpdateDialogInfo hides every layout group, then
 * activates the group for the requested type. Each button hides the dialog, runs the matching
 * callback if set, and asks the system popup screen for the next queued dialog. Background and
 * close taps count as cancel.
 */
using System;
using UnityEngine;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupSystem/UIPopupDialog_System")]
	public class UIPopupDialog_System : UIPopupDialog
	{
		/// <summary>
		/// Declaration order matches the _DialogTypeGroup indexes 0 to 4 used by the Update methods
		/// below.
		/// </summary>
		public enum DialogType
		{
			Confirm,		// 제목 있는 단순 확인 창
			Ok,				// 제목 있는 단순 확인 창
			OkCancel,		// 제목 있는 확인/취소 창
			YesNo,			// 제목 있는 예/아니오 창
			GoShop,			// 제목 있는 상점구매 예/아니오 창
		}

		public class DialogInfo
		{
			public DialogType 		dlgType;
			public string 			dlgTitle;
			public string 			dlgMsg;
			public string 			dlgIcon;
			/// <summary>
			/// delegateArg1 runs on Confirm, OK and Yes, and delegateArg2 on No and Cancel, except
			/// Cancel on Confirm/Ok dialogs also runs delegateArg1.
			/// </summary>
			public System.Action 	delegateArg1;
			public System.Action 	delegateArg2;
		}
		
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private GameObject[] 	_DialogTypeGroup;
		[SerializeField] private UILabel 		_Label_Title;
		[SerializeField] private UILabel 		_Label_Message;
		
		/// <summary>
		/// Data
		/// </summary>
		private DialogInfo _DlgInfo;
		
		public void UpdateDialogInfo(DialogInfo dlgInfo)
		{		
			// All groups are hidden first, so a reused dialog never shows two button layouts at
			// once.
			for(int i=0; i<_DialogTypeGroup.Length; ++i) {
				_DialogTypeGroup[i].SetActive(false);
			}
		
			_DlgInfo = dlgInfo;

			if (_DlgInfo.dlgType == DialogType.Confirm) {
				UpdateConfirm();
			}
			else if (_DlgInfo.dlgType == DialogType.Ok) {
				UpdateOk();
			}
			else if (_DlgInfo.dlgType == DialogType.OkCancel) {
				UpdateOkCancel();
			} 
			else if (_DlgInfo.dlgType == DialogType.YesNo){
				UpdateYesNo();
			}
			else if (_DlgInfo.dlgType == DialogType.GoShop) {
				UpdateGoShop();
			}
		}
		
		private void UpdateConfirm() 
		{
			_DialogTypeGroup[0].SetActive(true);
			_Label_Title.text = _DlgInfo.dlgTitle;
			_Label_Message.text = _DlgInfo.dlgMsg;
		}
		
		private void UpdateOk() 
		{
			_DialogTypeGroup[1].SetActive(true);
			_Label_Title.text = _DlgInfo.dlgTitle;
			_Label_Message.text = _DlgInfo.dlgMsg;
		}
		
		private void UpdateOkCancel() 
		{
			_DialogTypeGroup[2].SetActive(true);
			_Label_Title.text = _DlgInfo.dlgTitle;
			_Label_Message.text = _DlgInfo.dlgMsg;
		}
		
		private void UpdateYesNo() 
		{
			_DialogTypeGroup[3].SetActive(true);
			_Label_Title.text = _DlgInfo.dlgTitle;
			_Label_Message.text = _DlgInfo.dlgMsg;
		}
		
		private void UpdateGoShop()
		{
			_DialogTypeGroup[4].SetActive(true);
			_Label_Title.text = _DlgInfo.dlgTitle;
			_Label_Message.text = _DlgInfo.dlgMsg;
		}
		
		public override void UpdateUI()
		{

		}
		
		/// <summary>
		/// Background and close taps route to cancel, so dismissing still runs the negative
		/// callback and advances the queue.
		/// </summary>
		public override void OnButton_Background()
		{
			OnButton_Cancel();
		}
		
		public override void OnButton_Close()
		{
			OnButton_Cancel();
		}
		
		public void OnButton_Confirm()
		{
			// Hide comes before the callback and the next-dialog request, so a callback that opens
			// another dialog doesn't see this one still showing.
			Hide();
		
			if (_DlgInfo.delegateArg1 != null) {
				_DlgInfo.delegateArg1();
			}
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextDialog();
			}
		}
		
		public void OnButton_OK()
		{
			Hide();
		
			if (_DlgInfo.delegateArg1 != null) {
				_DlgInfo.delegateArg1();
			}
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextDialog();
			}
		}
		
		public void OnButton_Cancel()
		{
			Hide();
		
			// Single-button dialogs have no second action, so cancelling them runs their only
			// callback.
			if (_DlgInfo.dlgType == DialogType.Confirm || _DlgInfo.dlgType == DialogType.Ok) {
				if (_DlgInfo.delegateArg1 != null) {
					_DlgInfo.delegateArg1();
				}				
			}
			else {
				if (_DlgInfo.delegateArg2 != null) {
					_DlgInfo.delegateArg2();
				}
			}
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextDialog();
			}
		}
		
		public void OnButton_Yes()
		{
			Hide();
		
			if (_DlgInfo.delegateArg1 != null) {
				_DlgInfo.delegateArg1();
			}
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextDialog();
			}
		}
		
		public void OnButton_No()
		{
			Hide();
		
			if (_DlgInfo.delegateArg2 != null) {
				_DlgInfo.delegateArg2();
			}
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextDialog();
			}
		}
	}
}
