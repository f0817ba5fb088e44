/*
 * Shows the event shop's items and a countdown to the shop's expiry. InitInfo takes the player's
 * event shop list and its item table, then UpdateUI restarts the countdown and rebuilds the slots.
 * A once-per-second TimeUpdate refreshes the remaining time. Once that time is no longer positive,
 * the expiry is set to zero and the popup hides. A buy-goods contents event rebuilds the list so
 * it reflects the purchase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetCommon;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupShop/UIPopupDialog_Shop_EventShop")]
	public class UIPopupDialog_Shop_EventShop : UIPopupDialog
	{		
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UILabel _Label_ShopCloseTime;
		[SerializeField] private GameObject _Slot_Item;
		[SerializeField] private UITable _Table;
		
		/// <summary>
		/// Datas
		/// </summary>
		private ShopItemInfo _Info;
		private Data_ShopItemList _Data;

		public void InitInfo()
		{
			_Info = NetDataContainer.UserInfo.Shop_EventShopItemList;
			_Data = DataManager.Data_ShopItemList.Find(_Info.ShopItemListID);
			
			UpdateUI();
		}

		#region UIPopupDialog override method
		
		public override void UpdateUI()
		{		
			UpdateLimitTime ();
			CreateList();
		}
		
		#endregion

		void UpdateLimitTime()
		{
			// UpdateUI can run again after a purchase, so any running timer is cancelled first;
			// otherwise TimeUpdate would be scheduled more than once per second.
			CancelInvoke ("TimeUpdate");

			// Remaining seconds are the stored expiry minus the current Unix time in the
			// configured GMT offset.
			long time = NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond (DateTime.UtcNow, DataManager.GMT);
			bool result = time > 0;
			if (result) {
				// Zero delay makes the label fill at once, then it updates every second.
				InvokeRepeating ("TimeUpdate", 0, 1.0f);
			} else {
				// Zeroing the expiry marks the event shop as closed in the shared user data.
				NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec = 0;
				Hide();
			}
		}

		public void TimeUpdate()
		{
			long time = NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond (DateTime.UtcNow, DataManager.GMT);
			_Label_ShopCloseTime.text = string.Format(DataManager.GetString("IDS_CAMPPOPUP6_title_2"), TimeSpan.FromSeconds((double)time));
			
			// Once the remaining time goes negative, UpdateLimitTime sees a non-positive value,
			// clears the expiry and hides.
			if (time < 0)
			{
				UpdateLimitTime();
			}
		}

		private void CreateList()
		{						
			// Old slots are removed before spawning so repeated UpdateUI calls don't stack
			// duplicates.
			RemoveAll();

			// Create
			_Slot_Item.gameObject.SetActive(true);
			for ( int index = 0; index < _Data.ItemCount; ++index)
			{
				// Each slot is spawned from the template, which is active only during this loop so
				// the clones start active.
				GameObject slotObject = ((Component)Entity.Spawn(_Slot_Item.transform)).gameObject;
								
				UIWidget_Shop_Item_Slot slot = slotObject.GetComponent<UIWidget_Shop_Item_Slot>();
				slot.transform.parent = _Table.transform;
				slot.transform.localScale = Vector3.one;
				slot.transform.localPosition = Vector3.zero;
				
				slot.InitInfo(_Info, _Data, index);
			}
			_Slot_Item.gameObject.SetActive(false);
			
			// relocation
			_Table.Reposition();
		}

		private void RemoveAll()
		{	
			int count = _Table.transform.childCount;
			// The count is taken before the loop, and each pass despawns whichever child is first.
			for ( int i = 0; i < count; ++i)
				Entity.Despawn( _Table.transform.GetChild( 0));
			
			// DetachChildren then unparents anything still under the table so Reposition sees only
			// new slots.
			_Table.transform.DetachChildren();
		}

		#region Contents Updater
		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Shop.Event.Shop_BuyGoods, gameObject, OnEvent_Shop_BuyGoods);
		}
		
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		public void OnEvent_Shop_BuyGoods(params object[] args)
		{		
			UpdateUI();
		}

		#endregion
	}
}
