/*
 * A confirmation for buying one slot of a shop item list. The slot index selects the item, grade,
 * count, price and price type from the table's parallel arrays. OnButton_Purchase checks the
 * player's coin or ruby against the price. It either plays a "need coin" or "need ruby" talk on
 * the purchase button, or logs the tap, raises a shop-buy event with the shop id and slot, and
 * hides.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupShop/UIPopupDialog_Shop_PurchaseConfirm")]
	public class UIPopupDialog_Shop_PurchaseConfirm : UIPopupDialog
	{
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UIWidget_Slot_Item _Slot_Item;
		[SerializeField] private UISprite _Sprite_Coin;
		[SerializeField] private UISprite _Sprite_Ruby;
		[SerializeField] private UILabel _Label_Desc;
		[SerializeField] private UILabel _Label_Price;
		[SerializeField] private UIButton _Button_Purchase;
		/// <summary>
		/// Index into every per-slot array of _Data; it must be below their lengths or UpdateUI
		/// throws.
		/// </summary>
		[HideInInspector] public int _SlotIndex;

		private ShopItemInfo _Info;
		private Data_ShopItemList _Data;

		public void InitInfo(ShopItemInfo Info, Data_ShopItemList Data, int slotID)
		{
			_Info = Info;
			_Data = Data;
			_SlotIndex = slotID;
			
			UpdateUI();
		}
		
		#region UIPopupDialog override method 
		
		public override void UpdateUI()
		{
			// Update ItemInfo
			_Slot_Item.InitItemInfo(_Data.Item[_SlotIndex], _Data.Grade[_SlotIndex], _Data.Count[_SlotIndex]);
			_Label_Price.text = _Data.Price[_SlotIndex].ToString();
			// Exactly one currency icon shows when the type is Coin or Ruby; any other type shows
			// neither.
			_Sprite_Coin.gameObject.SetActive(_Data.PriceType[_SlotIndex] == PriceType.Coin);
			_Sprite_Ruby.gameObject.SetActive(_Data.PriceType[_SlotIndex] == PriceType.Ruby);
		}

		public void OnButton_Purchase()
		{
			bool isRuby = _Data.PriceType[_SlotIndex] == PriceType.Ruby;
			// The balance compared is chosen by price type, e.g. price 300 ruby with 250 ruby
			// owned shows the ruby talk and returns.
			if ((isRuby ? NetDataContainer.UserInfo.Ruby : NetDataContainer.UserInfo.Coin) < _Data.Price[_SlotIndex])
			{
				// Need More Coin
				if (_Data.PriceType[_SlotIndex] == PriceType.Coin)
				{
					PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Purchase.transform);
				}
				else if (_Data.PriceType[_SlotIndex] == PriceType.Ruby)
				{
					PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Purchase.transform);
				}

				return;
			}

			// The log records the item of the chosen slot.
			Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "BT PurchaseItem", _Data.Item[_SlotIndex]);

			// Buy
			UIEventCallback.EventCall(UIEvent.ShopBuyItem, _Info.ShopID, _SlotIndex);

			Hide();
		}
		
		#endregion
		
		#region Guide Updater

		protected override void OnAddContentsUpdater()
		{
			// The popup registers for guide UI events, and the handler below does nothing with
			// them.
			UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
		}
		
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		void OnEvent_Guide_UIEvent(params object[] args)
		{
		}
		
		#endregion
	}
}
