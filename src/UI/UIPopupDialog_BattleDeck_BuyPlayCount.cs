/*
 * Confirms buying one more daily play ticket for a deck's current stage, paid in ruby. Each
 * successive purchase costs the next entry of a comma-separated price list. InitInfo looks up the
 * stage and price and fills the shared buy-confirm layout. OnButton_Buy repeats the checks before
 * it raises the purchase event and closes.
 */
namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupBattleDeck/UIPopupDialog_BattleDeck_BuyPlayCount")]
    public class UIPopupDialog_BattleDeck_BuyPlayCount : UIPopupDialog_BuyConfirm
    {
        private NetCommon.DeckInfo _DeckInfo;
        private NetCommon.IndunInfo _IndunInfo;
        private NetCommon.StageInfo _StageInfo;
        private bool _IsHell;

        public void InitInfo(NetCommon.DeckInfo deckInfo , bool isHell)
        {
            string[] price = ExcelData.DataManager.Data_Config_Price.Find(ExcelData.PriceConfig.HellModeDailyBuy_Price).Price.Split(',');

            _IsHell = isHell;
            _DeckInfo = deckInfo;
            _IndunInfo = NetCommon.NetDataContainer.GetIndunInfo(deckInfo.IndunID);
            _StageInfo = _IndunInfo.GetStageInfo(deckInfo.RecentStageID , isHell);

            // The purchase count indexes the price list, so a count equal to or past the list
            // length has no price. For example, "10,20,30" with a count of 3 logs an error and
            // closes the dialog.
            if(price.Length <= _StageInfo.DailyBuyTicketCount)
            {
                UnityEngine.Debug.LogError("구매횟수초과");
                Hide();
                return;
            }

            // With the list "10,20,30" and a count of 1, the price shown is 20.
            int Price = int.Parse((price[_StageInfo.DailyBuyTicketCount]));

            InitBuyInfo(ExcelData.DataManager.GetString("IDS_TICKET_title_1"), 
                ExcelData.DataManager.GetString("IDS_TICKET_title_2"),
                ExcelData.DataManager.GetString("IDS_TICKET_btn_1"),
                ExcelData.DataManager.GetString("IDS_popup_common_btn_2"), Price , ExcelData.PriceType.Ruby);
        
            UpdateUI();
        }

        public override void UpdateUI()
        {
            
        }

        public override void OnButton_Buy()
        {
            int MaxBuyCount = int.Parse(ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Max_HellModeDailyBuyCount).Value);
            // The dialog stays open, with nothing sent, when the configured daily maximum is
            // reached or ruby is short. The price is read again from the current purchase count.
            if (MaxBuyCount == _StageInfo.DailyBuyTicketCount)
                return;

            string[] price = ExcelData.DataManager.Data_Config_Price.Find(ExcelData.PriceConfig.HellModeDailyBuy_Price).Price.Split(',');
            int Price = int.Parse((price[_StageInfo.DailyBuyTicketCount]));

            if (Price > NetCommon.NetDataContainer.UserInfo.Ruby)
                return;
            UIEventCallback.EventCall(UIEvent.DeckBuyTicket, _DeckInfo, _IsHell);
            Hide();
        }
    }
}
