/*
 * Shows the cost of refreshing the shop and, on confirm, raises a shop-refresh event and hides.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupShop/UIPopupDialog_Shop_Refresh")]
	public class UIPopupDialog_Shop_Refresh : UIPopupDialog
	{
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UILabel _Label_Price;
		
		/// <summary>
		/// Datas
		/// </summary>
		private Data_ShopInfo _Data;

		public void InitInfo()
		{
			// The refresh prices come from the shop info row with id 1.
			_Data = DataManager.Data_ShopInfo.Find(1);
			
			UpdateUI();
		}

		#region UIPopupDialog override method
		
		public override void UpdateUI()
		{
			// Refresh count indexes a comma-separated price list, clamped to its last entry; e.g.
			// "10,20,50" with 5 refreshes gives min(5, 2) = 2, so 50.
			int index = Mathf.Min(NetDataContainer.UserInfo.ShopRefreshCount, (_Data.RefreshPrice.Split(',').Length - 1));
			int refreshPrice = int.Parse(_Data.RefreshPrice.Split(',')[index]);

			_Label_Price.text = refreshPrice.ToString();
		}
		
		public void OnButton_Refresh()
		{
			UIEventCallback.EventCall(UIEvent.ShopRefresh);
			Hide();
		}
		#endregion
	}
}
