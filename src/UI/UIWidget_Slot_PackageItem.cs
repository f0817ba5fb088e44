/*
 * Shows a shop package with its own icon, name and description, while the package's first
 * contained item decides the fragment marker and the details popup. InitItemInfo loads the package
 * row and that first item, then calls UpdateUI. OnButton_Selected opens the item popup for the
 * first item only when both rows exist.
 */
using UnityEngine;
using System;

namespace UI
{
	public class UIWidget_Slot_PackageItem : UIWidgetBase
	{
		[SerializeField] UISprite _Background;
		[SerializeField] UISprite _Icon;
		[SerializeField] UISprite _FragmentIcon;
		[SerializeField] UILabel _Count;
		[SerializeField] string _CountFormat;
		
		[SerializeField] UILabel _Name;
		[SerializeField] UILabel _Desc;
		
		[NonSerialized] private ExcelData.Data_ShopPackageItem _DataItem;
		private ExcelData.Data_Item _DataItemFirst;

		protected override void OnAwakeUI()
		{
			if (null != _FragmentIcon)
			{
				_FragmentIcon.gameObject.SetActive(false);
			}
		}

		public void InitItemInfo(int id)
		{
			_DataItem = ExcelData.DataManager.Data_ShopPackageItem.Find(id);
			// The first entry of the bundle decides the fragment marker and the detail popup; an
			// entry of 0 or less leaves _DataItemFirst empty.
			_DataItemFirst = null;
			// The package row's Item and Grade arrays are read in parallel, so entry 0 of each
			// forms the key of the first item.
			if (_DataItem.Item[0] > 0)
			{
				_DataItemFirst = ExcelData.DataManager.GetItem<ExcelData.Data_Item>(
					new ExcelData.TwoKey(_DataItem.Item[0], _DataItem.Grade[0]));
			}
			
			UpdateUI();
		}

		public override void UpdateUI()
		{
			if (_DataItem == null)
			{
				return;
			}
			
			if (null != _Icon)
			{
				_Icon.gameObject.SetActive(true);
			}
			if (null != _Count)
			{
				_Count.gameObject.SetActive(true);
			}
			
			
			if (null != _Icon)
			{
				// The icon comes from the package row, not from the first item.
				Utililty.SetSprite(_Icon, _DataItem.Icon);
			}
			if (null != _Name)
			{
				_Name.text = ExcelData.DataManager.GetString(_DataItem.Name);
			}
			if (null != _Desc)
			{
				_Desc.text = ExcelData.DataManager.GetString(_DataItem.Desc);
			}
			// With no first item, the fragment marker is hidden.
			if (null != _FragmentIcon && _DataItemFirst == null)
			{
				_FragmentIcon.gameObject.SetActive(false);
			}
			if (null != _FragmentIcon && _DataItemFirst != null)
			{
				// The marker shows only for hero or tactic fragments, with "icon_piece" or
				// "icon_piece1" respectively.
				_FragmentIcon.gameObject.SetActive(_DataItemFirst.Type == ExcelData.ItemType.HeroFragment ||
				                                   _DataItemFirst.Type == ExcelData.ItemType.TacticFragment);
				if (_DataItemFirst.Type == ExcelData.ItemType.HeroFragment)
				{
					_FragmentIcon.spriteName = "icon_piece";
					_FragmentIcon.SetDirty();
				}
				else if (_DataItemFirst.Type == ExcelData.ItemType.TacticFragment)
				{
					_FragmentIcon.spriteName = "icon_piece1";
					_FragmentIcon.SetDirty();
				}
			}
		}
		
		public void OnButton_Selected()
		{
			// Without a first item there is nothing to describe, so the button does nothing.
			if(_DataItem == null || _DataItemFirst == null)
			{
				return;
			}
			
			UIScreen_Popup.Show<UIPopupDialog_ItemInfo>("UIPopupDialog_ItemInfo", false, (dlg) =>
			                                            {
				dlg.InitItemInfo(_DataItemFirst.Id, _DataItemFirst.Grade);
			});
		}
	}
}
