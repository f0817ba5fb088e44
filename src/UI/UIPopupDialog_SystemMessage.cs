/*
 * A timed toast that shows a message until a duration passes, then hides and asks the system popup
 * screen for the next queued text message. UpdateDialogInfo sets the text and resets the timer,
 * and each UpdateUI call adds the frame time.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupSystem/UIPopupDialog_SystemMessage")]
	public class UIPopupDialog_SystemMessage : UIPopupDialog
	{
		public class DialogInfo
		{
			public float 	dlgDuration;
			public string 	dlgMessage;
			public string	dlgIcon;
		}

		private DialogInfo _DlgInfo;
		private float _curDuration;

		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UILabel _Text;
		
		public void UpdateDialogInfo(DialogInfo dlgInfo)
		{
			_DlgInfo = dlgInfo;
			
			_Text.text = _DlgInfo.dlgMessage;

			// Resetting the timer lets a reused toast show a new message for its full duration.
			_curDuration = 0;
		}
		
		public override void UpdateUI()
		{
			if (_DlgInfo == null) {
				return;
			}
			
			_curDuration += Time.deltaTime;
			
			// With a duration of 2 the toast hides on the first UpdateUI where more than 2 seconds
			// have accumulated.
			if (_curDuration > _DlgInfo.dlgDuration) {
				OnDurationIsOver();
			}
		}

		/// <summary>
		/// Background and close taps are ignored, so only the timer ends the toast.
		/// </summary>
		public override void OnButton_Background()
		{
		
		}
		
		public override void OnButton_Close()
		{
		
		}
		
		private void OnDurationIsOver()
		{
			// Clearing the info first makes later UpdateUI calls return early, so the next message
			// is requested only once.
			_DlgInfo = null;
		
			Hide();
			
			if (null != UIScreen_SystemPopup.instance) {
				UIScreen_SystemPopup.instance.ShowNextTextMessage();
			}
		}
	}
}
