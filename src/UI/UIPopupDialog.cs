/*
 * Base class for popup dialogs: both a background tap and the close button hide the dialog, and
 * subclasses can override either handler.
 */
using UnityEngine;

namespace UI
{
	public class UIPopupDialog : UIDialogBase
	{
		[SerializeField]
		UIButton _Button_Background;
		public void SetEnableBackgroundButton(bool enable)
		{
			// The background button is optional; when none is assigned, this does nothing.
			if(null != _Button_Background)
			{
				_Button_Background.gameObject.SetActive(enable);
			}
		}

		public virtual void OnButton_Background()
		{
			Hide();
		}

		public virtual void OnButton_Close()
		{
			Hide();
		}
	}
}
