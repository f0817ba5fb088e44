/*
 * A purchase confirmation that trades ruby for a shop package's coin recharge. InitInfo looks up
 * the package by id and passes the title, message, button texts, price and price type to the base
 * buy-confirm setup. OnButton_Buy compares the package price with the player's ruby. It then
 * either plays a "need ruby" talk on the buy button or raises the recharge event with the package
 * id and closes.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupShop/UIPopupDialog_Shop_ConfirmRecharge")]
	public class UIPopupDialog_Shop_ConfirmRecharge : UIPopupDialog_BuyConfirm
	{
		/// <summary>
		/// Datas
		/// </summary>
		private Data_ShopPackageItem _ShopItem;

		/// <summary>
		/// Methods
		/// </summary>
		public void InitInfo(int packageItemID)
		{
			// Get ShopItem
			_ShopItem = DataManager.Data_ShopPackageItem.Find(packageItemID);

			// The second string is a format string whose placeholder is filled with the package's
			// recharge coin amount.
			InitBuyInfo(DataManager.GetString("IDS_SHOPPOPUP_title_4"),
			            string.Format(DataManager.GetString("IDS_SHOPPOPUP_title_5"), _ShopItem.Coin_Recharge),
			            DataManager.GetString("IDS_popup_common_btn_1"),
			            DataManager.GetString("IDS_popup_common_btn_2"),
			            _ShopItem.Price,
			            _ShopItem.PriceType
			            );

			UpdateUI();
		}
		
		#region UIPopupDialog_BuyConfirm override method 
		
		public override void UpdateUI()
		{
		}
		
		/// <summary>
		/// The check always uses ruby, whatever PriceType the package carries.
		/// </summary>
		public override void OnButton_Buy()
		{
			// Check Ruby
			if (_ShopItem.Price > NetDataContainer.UserInfo.Ruby)
			{
				// Need More Ruby
				PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Buy.transform);
			}
			else
			{
				// Purchase
				UIEventCallback.EventCall(UIEvent.Shop_Recharge_CoinByRuby, _ShopItem.Id);

				// The popup hides only after the event is raised; on too little ruby it stays
				// open.
				Hide();
			}
		}

		/// <summary>
		/// Returns the HP max count for the player's current summoner level, which is derived from
		/// the player's experience.
		/// </summary>
		public int GetHpMaxCount()
		{
			// Get HP Max
			int lv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
			Data_LvUpSummoner data = DataManager.Data_LvUpSummoner.Find(lv);
			return data.HpMaxCount;
		}
		
		#endregion
	}
}
