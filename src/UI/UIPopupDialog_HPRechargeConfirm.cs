/*
 * Confirms buying an HP recharge with rubies. InitInfo loads shop package 10000 and fills the
 * shared buy-confirm layout with its texts, button labels and ruby price. The buy button only
 * checks the balance and raises UIEvent.HpRechargeByRuby, so the purchase itself is left to
 * whoever handles that event.
 */
using ExcelData;


namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_HPRechargeConfirm")]
    public class UIPopupDialog_HPRechargeConfirm : UIPopupDialog_BuyConfirm
    {
        private Data_ShopPackageItem _ShopItem;

        public void InitInfo()
        {
            _ShopItem = DataManager.Data_ShopPackageItem.Find(10000);

            InitBuyInfo(DataManager.GetString("IDS_HPPosion_title_6"), DataManager.GetString("IDS_HPPosion_title_7"), DataManager.GetString("IDS_HPPosion_btn_1"), DataManager.GetString("IDS_popup_common_btn_2"), _ShopItem.Price, PriceType.Ruby);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            
        }

        public override void OnButton_Buy()
        {
            // With too few rubies a talk bubble appears over the buy button and the dialog stays
            // open.
            if (_ShopItem.Price > NetCommon.NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(InGame.GameConstData.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Buy.transform);
                return;
            }

            UIEventCallback.EventCall(UIEvent.HpRechargeByRuby);
            Hide();
        }

        public int GetHpMaxCount()
        {
            int lv = DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
            Data_LvUpSummoner data = DataManager.Data_LvUpSummoner.Find(lv);
            return data.HpMaxCount;
        }
    }
}
