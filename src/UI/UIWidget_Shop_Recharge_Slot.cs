/*
 * Shows one recharge package whose id is set in the inspector, loading its price, name and
 * recharge amount from the package table. Pressing it sends a cash purchase event for a cash
 * package. For a ruby package it first checks the user's ruby, then opens a confirm popup.
 */
using UnityEngine;
using InGame;

namespace UI
{
    public class UIWidget_Shop_Recharge_Slot : UIWidgetBase
    {
        [SerializeField] private int    _PackageID;
        [SerializeField] private UILabel _Label_Price;
        [SerializeField] private UILabel _Label_Name;
        [SerializeField] private UILabel _Label_Count;

        private ExcelData.Data_ShopPackageItem          _Data;

        public void Init(UIDialogBase parent)
        {
            _Data       = ExcelData.DataManager.Data_ShopPackageItem.Find(_PackageID);
            // A missing package row logs an error and leaves the labels unchanged.
            if (null == _Data)
            {
                Debug.LogError(string.Format("상품 패키지 아이디 에러 {0}", _PackageID));
                return;
            }

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Label_Price.text       = _Data.Price.ToString("N0");
            _Label_Name.text        = ExcelData.DataManager.GetString(_Data.Name);
            // When both amounts are positive the ruby amount wins, because it is written last;
            // when neither is positive, the count label keeps its previous text.
            if (_Data.Coin_Recharge > 0)
            {
                _Label_Count.text       = _Data.Coin_Recharge.ToString("N0");
            }
            if (_Data.Ruby_Recharge > 0)
            {
                _Label_Count.text       = _Data.Ruby_Recharge.ToString("N0");
            }
        }

        public void OnButton_Select()
        {
            // Any other price type makes the press do nothing.
            if( ExcelData.PriceType.Cash == _Data.PriceType )
            {
                UIEventCallback.EventCall(UIEvent.Shop_Recharge_RubyByCash, _Data.Id);
            }
            else if (ExcelData.PriceType.Ruby == _Data.PriceType)
            {
                if (_Data.Price > NetCommon.NetDataContainer.UserInfo.Ruby)
                {
                    PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, this.transform);
                    return;
                }

                UIScreen_Popup.Show<UIPopupDialog_Shop_ConfirmRecharge>("UIPopupDialog_Shop_ConfirmRecharge", false, delegate(UIPopupDialog_Shop_ConfirmRecharge dlg) { dlg.InitInfo(_Data.Id); });
            }
        }
    }
}
