/*
 * One row in the mail list, showing the title, the time the mail was received and a single reward
 * icon, and sending a read request for the mail when pressed.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
    public class UIWidget_MailList_Slot : UIWidgetBase
    {
        [SerializeField]
        private UIWidget_Slot_Item _Widet_Item;
        [SerializeField]
        private UILabel _Label_Title;
        [SerializeField]
        private UILabel _Label_DateTime;
        [SerializeField]
        private UISprite[] _Sprite_BG;

        private UIPopupDialog_MailList _ParentDlg;
        private MailInfo _Info;

        public void InitInfo(UIPopupDialog_MailList parent, MailInfo info)
        {
            _ParentDlg = parent;
            _Info = info;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if(_Info.IsStringTable)
            {
                _Label_Title.text = DataManager.GetString(_Info.Title);
            }
            else
            {
                _Label_Title.text = _Info.Title;
            }
            // The receive time is Unix seconds, shown in the device's local time zone and the
            // current culture's format.
            _Label_DateTime.text = UnixDateTimeHelper.FromUnixTime(_Info.ReceiveDateTimeSec).ToLocalTime().ToString();

            // The icon shows the first reward item if there is one. Otherwise it shows the first
            // nonzero counter in the order Hp, ruby, coin, advanced hammer, normal hammer, drawn
            // with a fixed item id, grade 0 and the count. A mail with Hp 5, coin 100 and no items
            // shows the Hp icon with 5.
            if(_Info.RewardItemList != null && _Info.RewardItemList.Count > 0)
            {
                _Widet_Item.InitItemInfo(_Info.RewardItemList[0].ID, _Info.RewardItemList[0].Grade, _Info.RewardItemList[0].Count);
            }
            else if (_Info.HpCount > 0)
            {
                _Widet_Item.InitItemInfo(80001, 0, _Info.HpCount);
            }
            else if (_Info.Ruby > 0)
            {
                _Widet_Item.InitItemInfo(80000, 0, _Info.Ruby);
            }
            else if (_Info.Coin > 0)
            {
                _Widet_Item.InitItemInfo(90000, 0, _Info.Coin);
            }
            else if (_Info.AdvancedHammer > 0)
            {
                _Widet_Item.InitItemInfo(80003, 0, _Info.AdvancedHammer);
            }
            else if (_Info.NormalHammer > 0)
            {
                _Widet_Item.InitItemInfo(80002, 0, _Info.NormalHammer);
            }
            else
            {
                _Widet_Item.SetEmpty(true);
            }      
        }

        public void OnButton_Selected()
        {
            // Sends only the mail's serial number with the MailRead event.
            UIEventCallback.EventCall(UIEvent.MailRead, _Info.SN);
        }
    }
}
