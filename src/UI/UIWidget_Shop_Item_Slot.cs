/*
 * Shows one shop item at a slot index in the shared item list row, with its price, currency icon
 * and sold-out state. InitInfo marks the slot sold out when its index appears in the shop info's
 * sold-out list, then redraws. Pressing the slot checks the price against the user's coin or ruby
 * and opens a purchase confirm popup. During guide 4002 only slot 11 answers guide events: one
 * step selects it, and a later step sends the buy event directly.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Shop_Item_Slot : UIWidgetBase
    {
        [SerializeField] private UISprite[]     _Sprite_BG;
        [SerializeField] private UISprite       _Sprite_SoldOut;
        [SerializeField] private UISprite       _Sprite_Coin;
        [SerializeField] private UISprite       _Sprite_Ruby;
        [SerializeField] private UILabel        _Label_Price;
        [SerializeField] private UIWidget_Slot_Item _Slot_Item;

        

        /// <summary>
        /// Index into the parallel PriceType, Price, Item, Grade and Count arrays of the list row.
        /// </summary>
        [HideInInspector] public int            _SlotIndex;

        private NetCommon.ShopItemInfo          _Info;
        private ExcelData.Data_ShopItemList     _Data;

        private bool                            _IsSoldOut;

        public void InitInfo(NetCommon.ShopItemInfo info, ExcelData.Data_ShopItemList data, int slotID)
        {
            _Info       = info;
            _Data       = data;
            _SlotIndex  = slotID;

            // The slot is sold out if any entry equals its index; FindIndex returns -1 when none
            // does.
            int foundIndex = _Info.ShopSoldOutIndexList.FindIndex(delegate(int id) { return id == slotID; });
            _IsSoldOut  = -1 != foundIndex;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Sprite_BG[0].gameObject.SetActive(false == _IsSoldOut);
            _Sprite_BG[1].gameObject.SetActive(_IsSoldOut);

            _Sprite_SoldOut.gameObject.SetActive(_IsSoldOut);

            // At most one currency icon shows; a price type that is neither coin nor ruby shows
            // none.
            _Sprite_Coin.gameObject.SetActive(_Data.PriceType[_SlotIndex] == ExcelData.PriceType.Coin);
            _Sprite_Ruby.gameObject.SetActive(_Data.PriceType[_SlotIndex] == ExcelData.PriceType.Ruby);

            _Label_Price.text   = _Data.Price[_SlotIndex].ToString();
            _Slot_Item.InitItemInfo(_Data.Item[_SlotIndex], _Data.Grade[_SlotIndex], _Data.Count[_SlotIndex]);
        }
        
        public void OnButton_Selected()
        {
            // Presses on a sold-out slot are ignored.
            if (_IsSoldOut) { return; }

            //소모되는 골드와 갖고 있는 골드 체크
            if( _Data.PriceType[_SlotIndex] == ExcelData.PriceType.Coin && _Data.Price[_SlotIndex] > NetCommon.NetDataContainer.UserInfo.Coin )
            {
                // When the user lacks coin, a talk bubble appears on this slot and no popup opens;
                // the ruby check below works the same way.
                PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, this.transform);
                return;
            }
            if (_Data.PriceType[_SlotIndex] == ExcelData.PriceType.Ruby && _Data.Price[_SlotIndex] > NetCommon.NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, this.transform);
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_Shop_PurchaseConfirm>("UIPopupDialog_Shop_PurchaseConfirm", false, delegate(UIPopupDialog_Shop_PurchaseConfirm dlg) { dlg.InitInfo(_Info, _Data, _SlotIndex); });
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            Contents_Guide.GuideUIEvent guideuievent = (Contents_Guide.GuideUIEvent)args[0];
            switch (guideuievent)
            {
                // Only slot 11 reacts to either guide step, so each event leads to one selection
                // or one purchase.
                case Contents_Guide.GuideUIEvent.UIEvent_4002_OnButton_ItemSelect:
                    {
                        if(_SlotIndex == 11)
                        {
                            Debug.Log("UIEvent_4002_OnButton_ItemSelect");
                            OnButton_Selected();
                        }
                    }
                    break;
                case Contents_Guide.GuideUIEvent.UIEvent_4002_OnButton_BuyOk:
                    {
                        if(_SlotIndex == 11)
                        {
                            Debug.Log("UIEvent_4002_OnButton_BuyOk");
                            // Buys directly with the shop id and slot index, then closes the
                            // confirm popup opened by the select step.
                            UIEventCallback.EventCall(UIEvent.ShopBuyItem, _Info.ShopID, _SlotIndex);
                            UIScreen_Popup.instance.HideChild<UIPopupDialog_Shop_PurchaseConfirm>();
                        }
                    }
                    break;
            }
        }
    }
}
