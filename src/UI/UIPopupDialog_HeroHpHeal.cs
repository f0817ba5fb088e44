/*
 * Confirmation popup for healing a hero with one HP item: InitInfo fills the base buy dialog with
 * price 1 of type Hp, and a buy raises the HeroHeal event and closes.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroHpHeal")]
    public class UIPopupDialog_HeroHpHeal : UIPopupDialog_BuyConfirm
    {
        private NetCommon.HeroInfo                  _HeroInfo           = null;        

        #region UIBase
        public void InitInfo(NetCommon.HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;

            InitBuyInfo(
                DataManager.GetString("IDS_CAMPPOPUP_title_1"),
                DataManager.GetString("IDS_CAMPPOPUP_title_2"),
                DataManager.GetString("IDS_CAMPPOPUP_btn_1"),
                DataManager.GetString("IDS_CAMPPOPUP_btn_2"),
                1,
                PriceType.Hp);

            UpdateUI();
        }        

        public override void UpdateUI()
        {
            if (null == _HeroInfo)
            {
                return;
            }            
        }

        public override void OnButton_Buy()
        {
            // With no HP items left the press is ignored and the dialog stays open.
            if (0 >= NetCommon.NetDataContainer.UserInfo.HpCount)
                return;


            UIEventCallback.EventCall(UIEvent.HeroHeal, _HeroInfo);
            Hide();
        }
        #endregion
    }
}
