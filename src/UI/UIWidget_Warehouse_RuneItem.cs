/*
 * One rune cell in the warehouse rune dialog. Both init methods store the item info and parent,
 * load the item's table row by ID and grade, clear the selection and refresh the slot. InitEmpty
 * only blanks the slot and clears the row, which makes the cell ignore clicks.
 */
using UnityEngine;
using System;
using ExcelData;
using NetCommon;

namespace UI
{
	public class UIWidget_Warehouse_RuneItem : UIWidgetBase 
	{
		[SerializeField]
		UIWidget_Slot_Item _Slot_Item;

		[SerializeField]
		UISprite _Sprite_Selected;

		UIDialog_Warehouse_Rune _ParentDlg;

		[HideInInspector]
		public ItemInfo _RuneInfo;

		Data_Item _Data;

		public long SN
		{
			get
			{
				if (_RuneInfo != null)
				{
					return _RuneInfo.SN;
				}
				// Returns 0 when the cell holds no rune.
				return 0;
			}
		}

		public bool IsAwakenRune
		{
			get
			{
				return (_Data.Type == ItemType.AwakenRune);
			}
		}

		public void InitEmpty(UIDialog_Warehouse_Rune parent)
		{
			_Slot_Item.SetEmpty(true);
			_Data = null;
			_Sprite_Selected.gameObject.SetActive(false);
			SetSelected(false);
		}

		public void InitAwakenRuneInfo(UIDialog_Warehouse_Rune parent, ItemInfo info)
		{
			_RuneInfo = info;
			_ParentDlg = parent;
			_Data = DataManager.GetItem<Data_Item>(new TwoKey(info.ID, info.Grade));
			SetSelected(false);
			UpdateUI();
		}

		public void InitRuneItemInfo(UIDialog_Warehouse_Rune parent, ItemInfo info)
		{
			_RuneInfo = info;
			_ParentDlg = parent;
			_Data = DataManager.GetItem<Data_Item>(new TwoKey(info.ID, info.Grade));
			SetSelected(false);
			UpdateUI();
		}

		public void SetSelected(bool e)
		{
			_Sprite_Selected.gameObject.SetActive(e);
		}

		public override void UpdateUI()
		{
			// InitEmpty does not call this, so an empty cell is never refreshed through it.
			_Slot_Item.InitItemInfo(_RuneInfo.SN);
		}

		public void OnButtonSelected()
		{
			if (_Data == null) 
			{
				return;
			}
			_ParentDlg.OnSelectSlot(this);
		}
	}
}
