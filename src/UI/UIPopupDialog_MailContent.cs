/*
 * Shows a mail that has only text: the title from the cached mail list entry, the body from the
 * read response, and the hours left before the mail is deleted. InitInfo finds the list entry by
 * the read response's serial number, so the mail list must already be cached.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupMail/UIPopupDialog_MailContent")]
    public class UIPopupDialog_MailContent : UIPopupDialog
    {
        [SerializeField]
        private UILabel _Label_Title;
        [SerializeField]
        private UILabel _Label_Content;
        [SerializeField]
        private UILabel _Label_DeleteNotice;
        [SerializeField]
        private UIScrollView _ScrollView;

        S2C_Mail_Read _Info = null;
        MailInfo _MailInfo = null;

        public void InitInfo(S2C_Mail_Read info)
        {
            _Info = info;
            _MailInfo = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Mail_List>(NetCommon.PacketType.Mail_List).Find(info.SN);
            UpdateUI();
        }

        void OnGUI()
        {
            GUILayout.Space(50);
        }
        public override void UpdateUI()
        {
            // IsStringTable marks the text as a string table key to resolve, not as text to show
            // as it is.
            if (_MailInfo.IsStringTable)
            {
                _Label_Title.text = DataManager.GetString(_MailInfo.Title);                
            }
            else
            {
                _Label_Title.text = _MailInfo.Title;
            }

            if(_Info.IsStringTable)
            {
                _Label_Content.text = DataManager.GetString(_Info.Text);
            }
            else
            {
                _Label_Content.text = _Info.Text;
            }
            

            // Seconds left until removal, measured against the current UTC time converted with the
            // game's GMT setting.
            long deleteTime = _MailInfo.RemoveDateTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);
            // Integer division gives whole hours, with a minimum of 1: 5400 seconds shows 1, 7300
            // shows 2, and a time already past still shows 1.
            _Label_DeleteNotice.text = string.Format(DataManager.GetString("IDS_MAILBOX_title_2"), Mathf.Max(1, deleteTime / 3600));

            _ScrollView.Scroll(0.0f);
        }
    }
}
