/*
 * Coin purchase confirmation for promoting a hero's equipment. InitInfo takes the price for the
 * hero's current promotion step from a comma-separated config list, passes the texts and price to
 * the base buy dialog, then refreshes. UpdateUI and OnButton_Buy both recheck promotion
 * eligibility and coins. A successful buy raises the EquipmentPromotion event and closes the
 * dialog.
 */
using UnityEngine;
using System;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroEquipPromotionConfirm")]
    public class UIPopupDialog_HeroEquipPromotionConfirm : UIPopupDialog_BuyConfirm
    {
        private NetCommon.HeroInfo _HeroInfo = null;
        private Data_ReincarnationHeroAwake _HeroAwakeData = null;

        public void InitInfo(NetCommon.HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            var priceArray = DataManager.Data_Config_Price.Find(PriceConfig.Equipment_Promotion).Price.Split(',');
            // The price list is indexed by EquipPromotionIndex, so with "100,200,300" and index 1
            // the price is 200; an index past the list or a non-numeric entry throws.
            _Price = int.Parse(priceArray[_HeroInfo.EquipPromotionIndex]);

            InitBuyInfo(
                DataManager.GetString("IDS_HEROINFO_title_16"),
                DataManager.GetString("IDS_HEROINFO_title_17"),
                DataManager.GetString("IDS_HEROINFO_btn_8"),
                DataManager.GetString("IDS_popup_common_btn_2"),
                _Price,
                PriceType.Coin);

            UpdateUI();
        }	

        ///------------------------------------------------------------------
        public override void UpdateUI()
        {
            _Label_Price.text = _Price.ToString();
                        
            var canEquipPromotion = HeroAlarmDictionary.CanEquipPromotion(_HeroInfo.ID);
            // The buy button is only enabled when promotion is allowed and the user's coins cover
            // the price.
            if (canEquipPromotion)
            {
                Utililty.SetButtonDimmed(NetCommon.NetDataContainer.UserInfo.Coin >= _Price, _Button_Buy);
            }
            else
            {
                Utililty.SetButtonDimmed(false, _Button_Buy);
            }

            
        }

        public override void OnButton_Buy()
        {
            var canEquipPromotion = HeroAlarmDictionary.CanEquipPromotion(_HeroInfo.ID);
            if (!canEquipPromotion)
                return;

            // With too few coins the button shows a talk message instead of sending the event, and
            // the dialog stays open.
            if (NetCommon.NetDataContainer.UserInfo.Coin < _Price)
            {
                PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Buy.transform);
                return;
            }

            UIEventCallback.EventCall(UIEvent.EquipmentPromotion, _HeroInfo);
            Hide();
        }
    }
}
