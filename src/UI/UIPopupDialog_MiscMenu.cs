/*
 * Menu that links to the options and mail popups and flags waiting mail. The mail badge is set
 * when the menu starts, from the cached mail list packet. The option and mail buttons open their
 * popup, initialise it in the show callback, then hide this menu.
 */
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_MiscMenu")]
    public class UIPopupDialog_MiscMenu : UIPopupDialog
    {
        [SerializeField]
        private UIButton _Button_Friend;

        [SerializeField]
        private UISprite _Sprite_MailAlarm;

        protected override void OnStartUI()
        {
            UpdateUI();
        }

        public override void UpdateUI()
        {
            UpdateMailAlarm();
        }

        private void UpdateMailAlarm()
        {
            S2C_Mail_List mailList = NetDataContainer.GetData<S2C_Mail_List>(PacketType.Mail_List);
            bool isExistMail = false;
            // If no mail packet has been cached yet, that counts as no mail and the badge stays
            // hidden.
            if (mailList != null)
            {
                isExistMail = mailList.InfoList.Count > 0;
            }
            _Sprite_MailAlarm.gameObject.SetActive(isExistMail);
        }

        public void OnButton_Friend()
        {
            // The friend button opens nothing; it only shows a talk bubble with a fixed message
            // over the button.
            PlayTalkWithMessage(GameConstData.Instance.UITalkInfoList.UI_Need_Coin, DataManager.GetString("IDS_Friendsmenu_01"), _Button_Friend.transform);
        }

        public void OnButton_Option()
        {
            UIScreen_Popup.Show<UIPopupDialog_Option>("UIPopupDialog_Option", false, (dlg) =>
                {
                    dlg.Init();
                });

            Hide();
        }

        public void OnButton_Mail()
        {
            UIScreen_Popup.Show<UIPopupDialog_MailList>("UIPopupDialog_MailList", false, (dlg) =>
            {
                dlg.InitInfo();
            });

            Hide();
        }
    }
}
