/*
 * One cell in a warehouse item grid, holding either an item or nothing. A click on a filled cell
 * goes to the parent dialog when it is one of the two list dialog types checked below. Any other
 * parent, or an empty cell, ignores the click.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
	public class UIWidget_Warehouse_ListItem : UIWidgetBase 
	{
		[SerializeField]
		UIWidget_Slot_Item _SlotInfo;

		ItemInfo _Info;
		UIDialogBase _ParentDialog;

		public ItemInfo ItemInfo {
			get {
				return _Info;
			}
		}

		public int GetCount()
		{
			// Empty cells count as zero items.
			if (_Info == null)
			{
				return 0;
			}
			return _Info.Count;
		}
		protected override void OnStartUI()
		{
		}
		public void InitItemInfo(UIDialogBase parent, ItemInfo info)
		{
			_Info = info;
			_ParentDialog = parent;
			_SlotInfo.SetEmpty(false);
			SetSelected(false);
			_SlotInfo.InitItemInfo(info.SN);
			UpdateUI();
		}

		public void InitEmpty(UIDialogBase parent)
		{
			_Info = null;
			_ParentDialog = parent;
			_SlotInfo.SetEmpty(true);
			SetSelected(false);
			UpdateUI();
		}

		/// <summary>
		/// Does no display work beyond the empty check; the slot itself is filled in InitItemInfo.
		/// </summary>
		public override void UpdateUI()
		{
			if (null == _Info)
			{
				return;
			}
		}

		public void SetSelected(bool s)
		{
			if (null != _SlotInfo)
			{
				_SlotInfo.SetSelected(s);
			}
		}

		public void OnButton_Select()
		{
			if (_Info == null || null == _ParentDialog)
			{
				return;
			}

			UIDialog_Warehouse_EquipmentEnchantItemList dlgEnchant =
				_ParentDialog as UIDialog_Warehouse_EquipmentEnchantItemList;
			UIDialog_Warehouse_FragmentItemList dlgFragment =
				_ParentDialog as UIDialog_Warehouse_FragmentItemList;

			if (null != dlgEnchant)
			{
				dlgEnchant.OnItemSelect(this);
			}
			else if (null != dlgFragment)
			{
				dlgFragment.OnItemSelect(this);
			}
		}
	}
}
