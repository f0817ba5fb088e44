/*
 * Nickname popup: it validates the text from its input field and, if every check passes, raises
 * the Tutorial_CreateNickname UI event with it. Checks run in a fixed order: length, forbidden
 * symbols, spaces, then the data manager's IsValidNickname. The first failure shows a confirm
 * popup with a shared title string and a specific message, then stops. The popup also listens for
 * the create-nickname contents event and shows a popup when the server result carries
 * User_Aleady_Nickname.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupTutorial/UIPopupDialog_CreateNickname")]
    public class UIPopupDialog_CreateNickname : UIPopupDialog
    {
        public void Init()
        {
            
        }

        protected override void OnAddContentsUpdater()
        {            
            // The callback is keyed by this gameObject, which OnRemoveContentsUpdater passes to
            // Remove to unregister it.
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_CreateNickname,                    gameObject, OnEvent_Event_CreateNickname);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        [SerializeField]
        UIInput _Input_Nickname;
        public void OnButton_OK()
        {    
            string nickname =  _Input_Nickname.value;
            // Length counts UTF-16 chars and must be 3 to 12 inclusive: a 2-char name fails, while
            // 3 or 12 chars pass on to the next check.
            if (nickname.Length < 3 || nickname.Length > 12)
            {
                string message_1 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_04");
                string message_2 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_05");
                UIScreen_SystemPopup.instance.ShowDialog_Confirm(message_1, message_2, null);
                return;
            }

            // The character class rejects a name containing any one of these symbols anywhere,
            // including a literal backslash.
            Regex regex = new Regex("[~!@\\#$%^&*\\()\\=+|\\\\/:;?\"<>']");
            if( regex.IsMatch(nickname))
            {
                string message_1 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_04");
                string message_2 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_06");
                UIScreen_SystemPopup.instance.ShowDialog_Confirm(message_1, message_2, null);
                return;
            }

            // Only the space character U+0020 is looked for here.
            if (nickname.Contains(" "))
            {
                string message_1 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_04");
                string message_2 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_07");
                UIScreen_SystemPopup.instance.ShowDialog_Confirm(message_1, message_2, null);
                return;
            }

            // The data manager's test runs last, only after the local checks pass.
            if (!ExcelData.DataManager.IsValidNickname(nickname))
            {
                string message_1 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_04");
                string message_2 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_09");
                UIScreen_SystemPopup.instance.ShowDialog_Confirm(message_1, message_2, null);
                return;
            }
            
            // The popup sends nothing itself; it hands the nickname to UIEventCallback listeners.
            UIEventCallback.EventCall(UIEvent.Tutorial_CreateNickname, nickname);
        }

        public void OnEvent_Event_CreateNickname(params object[] args)
        {
            // Expects the server reply as args[0]. Only the User_Aleady_Nickname error code shows
            // a popup; other results are ignored here.
            NetCommon.S2C_CreateNickname ret = args[0] as NetCommon.S2C_CreateNickname;
            if (ret.ErrorCodeEnum == NetCommon.ErrorCode.User_Aleady_Nickname)
            {
                string message_1 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_04");
                string message_2 = ExcelData.DataManager.GetString("IDS_TUTONICKNAME_08");
                UIScreen_SystemPopup.instance.ShowDialog_Confirm(message_1, message_2, null);
            }
        }
    }
}
