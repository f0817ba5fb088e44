/*
 * A rune slot in the rune switch popup that shows one rune item and a selection mark. A tap hands
 * the slot back to its parent dialog.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
	public class UIWidget_RuneSwitch_Slot : UIWidgetBase
	{
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UIWidget_Slot_Item _Slot_AwakenItem;
		[SerializeField] private UISprite _Sprite_Selected;
		private UIPopupDialog_RuneSwitch _ParentDlg;
		[HideInInspector] public NetCommon.ItemInfo _RuneInfo;
		
		public long SN
		{
			// SN is 0 when no rune is assigned.
			get { return (_RuneInfo != null) ? _RuneInfo.SN : 0; }
		}
		
		public void InitAwakenRuneInfo(UIPopupDialog_RuneSwitch parent, NetCommon.ItemInfo runeInfo)
		{										
			_RuneInfo = runeInfo;
			_ParentDlg = parent;			
			UpdateUI();
			// Every slot starts unselected, and the parent decides which one gets marked.
			SetSelect(false);
		}
		
		#region UIWidget Override method 
		public override void UpdateUI()
		{
			_Slot_AwakenItem.gameObject.SetActive(true);		
			_Slot_AwakenItem.InitItemInfo(_RuneInfo.SN);
		}
		#endregion
		
		#region Button Listener
		public void OnButtonSelected()
		{
			// Selection is handled by the parent dialog, which receives this slot itself.
			_ParentDlg.OnSelectSlot(this);
		}
		
		public void SetSelect(bool e)
		{
			// The selection sprite is optional, so a slot without one ignores SetSelect.
			if (null != _Sprite_Selected)
				_Sprite_Selected.gameObject.SetActive(e);
		}
		#endregion
	}
}
