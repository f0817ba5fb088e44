/*
 * A popup dialog loaded from resources whose UpdateUI override does nothing.
 */
using UnityEngine;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupSystem/UIPopupDialog_NetworkEventBlock")]
	public class UIPopupDialog_NetworkEventBlock : UIPopupDialog
	{
		#region UIPopupDialog override method

		public override void UpdateUI()
		{

		}

		#endregion
	}
}
