/*
 * A shop item slot widget that keeps a ShopItemInfo and has empty UpdateUI and InitEmpty bodies.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
	public class UIWidget_Slot_Shop_ItemInfo : UIWidgetBase 
	{
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UILabel _Label_Name;
		[SerializeField] private UILabel _Label_Price;
		[SerializeField] private UISprite _Sprite_BG;
		[SerializeField] private UIWidget_Slot_Item _Slot_Item;
		[SerializeField] private UISprite _Sprite_SoldOut;
		
		/// <summary>
		/// Common Datas
		/// </summary>
		private ShopItemInfo _Info;

		#region Method

		public void InitSlot(ShopItemInfo info)
		{
			// Storing the info and calling UpdateUI writes no label or sprite, since UpdateUI's
			// body is empty.
			_Info = info;
			UpdateUI();
		}

		public void InitEmpty()
		{

		}

		#endregion

		#region UIWidgetBase override method

		public override void UpdateUI()
		{

		}
		
		#endregion
	}
}
