/*
 * A popup that shows the ruby price of one more arena challenge and, on confirm, raises the
 * recharge event if the user can pay. InitInfo must run first, because it works out the price that
 * UpdateUI and OnButton_OK read.
 */
using UnityEngine;
using ExcelData;
using NetCommon;
using Utility;

namespace UI
{
    [UIDialogPath(Utility.DialogResType.Resources, "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_BuyChallengeChance")]
    public class UIPopupDialog_Arena_BuyChallengeChance : UIPopupDialog
    {
        [SerializeField] private UILabel _Label_Price;

        private S2C_Arena_Info _Info;
        private Data_StageInfo_Arena _Data;
        private int _Price;

        public void InitInfo()
        {
            this._Info = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Arena_Info>(PacketType.Arena_Info);
            this._Data = ExcelData.DataManager.GetStageInfo<Data_StageInfo_Arena>(new TwoKey(10000, 1));

            // PlayCountPrice is a comma-separated price list indexed by today's recharge count,
            // clamped to the last entry. With "10,20,50" and a count of 5, the index is min(5, 2)
            // = 2, so the price is 50.
            string[] prices = this._Data.PlayCountPrice.Split(',');
            int index = Mathf.Min(this._Info.DailyRechargeCount, prices.Length - 1);
            this._Price = int.Parse(prices[index]);

            this.UpdateUI();
        }

        public override void UpdateUI()
        {
            this._Label_Price.text = this._Price.ToString();
        }

        public void OnButton_OK()
        {
            // If the price exceeds the balance, a talk bubble appears at the price label and the
            // popup stays open; a balance equal to the price passes.
            if (_Price > NetCommon.NetDataContainer.UserInfo.Ruby)
            {
                this.PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, this._Label_Price.transform);
                return;
            }
            
            UIEventCallback.EventCall(UIEvent.Arena_RechargePlayCount);
            this.Hide();
        }

        public void OnButton_Cancel()
        {
            this.Hide();
        }
    }
}
