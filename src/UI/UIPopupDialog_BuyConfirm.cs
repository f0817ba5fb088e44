/*
 * Base popup for confirming a purchase: InitBuyInfo fills the title, message, button captions and
 * price, and picks the currency icon, while subclasses decide what the buy button does. While its
 * contents updaters are registered, a money change re-runs UpdateUI.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{   
    public abstract class UIPopupDialog_BuyConfirm : UIPopupDialog
    {

        [SerializeField]
        protected UILabel _Label_Title;
        [SerializeField]
        protected UILabel _Label_Message;
        [SerializeField]
        protected UILabel _Label_Price;
        [SerializeField]
        protected UISprite _Sprite_PriceIcon;

        [SerializeField]
        protected UIButton _Button_Buy;
        [SerializeField]
        protected UILabel _Label_Buy;
        [SerializeField]
        protected UILabel _Label_Cancel;

        protected PriceType _PriceType;
        protected int _Price = 0;

        public void InitBuyInfo(string title, string msg, string button1, string button2, int price, PriceType priceType)
        {
            _Price = price;
            _PriceType = priceType;
            _Label_Title.text = title;
            _Label_Message.text = msg;
            // N0 adds group separators and no decimals, so 12345 shows as "12,345" under a culture
            // that uses commas.
            _Label_Price.text = price.ToString("N0");
            _Label_Buy.text = button1;
            _Label_Cancel.text = button2;
           
            // Coin and Hp get their own icons; every other PriceType falls through to the last
            // sprite name.
            if (priceType == PriceType.Coin)
            {
                _Sprite_PriceIcon.spriteName = "coin1";
            }
            else if(priceType == PriceType.Hp)
            {
                _Sprite_PriceIcon.spriteName = "potion1";
            }
            else
            {
                _Sprite_PriceIcon.spriteName = "ruby1";
            }
            // Marks the NGUI sprite for rebuild so the new sprite name is drawn.
            _Sprite_PriceIcon.SetDirty();
        }

        public bool CheckMoney()
        {
            return true;
        }

        public abstract void OnButton_Buy();

        #region Add, Remove ContnetsUpdater
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removal is keyed by the same gameObject that was passed to Add.
            UIContentsUpdater.Remove(gameObject);
        }
        #endregion

        #region ContnetsUpdater_Event_Function
        public void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }
                
        #endregion
    }

}
