/*
 * A popup that shows the arena cooldown reset price from the arena stage data. On OK it raises the
 * reset event and closes, without comparing the price to the ruby balance itself. InitInfo must
 * run before UpdateUI so the data is loaded.
 */
using UnityEngine;
using ExcelData;
using NetCommon;
using Utility;

namespace UI
{
    [UIDialogPath(Utility.DialogResType.Resources, "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_CooltimeReset")]
    public class UIPopupDialog_Arena_CooltimeReset : UIPopupDialog
    {
        [SerializeField] private UILabel _Label_Price;

        private S2C_Arena_Info _Info;
        private Data_StageInfo_Arena _Data;

        public void InitInfo()
        {
            this._Info = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Arena_Info>(PacketType.Arena_Info);
            // Uses the same fixed stage key as the other arena popups.
            this._Data = ExcelData.DataManager.GetStageInfo<Data_StageInfo_Arena>(new TwoKey(10000, 1));

            this.UpdateUI();
        }

        public override void UpdateUI()
        {
            this._Label_Price.text = this._Data.PlayCoolReset_Price.ToString();
        }

        public void OnButton_OK()
        {
            UIEventCallback.EventCall(UIEvent.Arena_ResetCooltime);
            this.Hide();
        }

        public void OnButton_Cancel()
        {
            this.Hide();
        }
    }
}
