/*
 * Queues system dialogs and short text messages in two lists and shows each list's entries in
 * order. Every add goes to the end of its list and starts display only when the list has just gone
 * from empty to one entry. The show callback removes index 0 once the dialog has its info, and a
 * visible dialog makes ShowNextDialog wait. The static Popup and ErrorPopup helpers look up a
 * title and body text and hand them to the instance methods. Most of them do nothing when no
 * instance is alive, so their callbacks never run.
 */
using System.Collections.Generic;

using UnityEngine;

using ExcelData;

namespace UI
{
    public class UIScreen_SystemPopup : UIScreenBase
    {
        /// <summary>
        /// Set in OnAwakeUI and cleared in OnDestroyUI. Static helpers that check it for null drop
        /// their popup when it is unset.
        /// </summary>
        public static UIScreen_SystemPopup instance;

        /// <summary>
        /// Index 0 is the next dialog to show. It is removed in the show callback.
        /// </summary>
        List<UIPopupDialog_System.DialogInfo> _ReserveDialogList = new List<UIPopupDialog_System.DialogInfo>();
        /// <summary>
        /// Works the same way as the dialog list: index 0 is the next message, and it is removed in
        /// the show callback.
        /// </summary>
        List<UIPopupDialog_SystemMessage.DialogInfo> _ReserveTextMessageList = new List<UIPopupDialog_SystemMessage.DialogInfo>();

        protected override void OnAwakeUI()
        {
            instance = this;
        }

        protected override void OnDestroyUI()
        {
            instance = null;
        }

        /// <summary>
        /// 게임 종료 전용 팟업 뛰우기 함수
        /// </summary>
        public static void PopupExitApplicaion(System.Action ok, System.Action cancel)
        {
            if (null == instance)
                return;

            // The exit, network, market and invalid-state popups read their text through
            // UIScreen_Intro.GetString, while the rest use DataManager.GetString.
            string title = UIScreen_Intro.GetString("IDS_ExitApp_title_1");
            string msg = UIScreen_Intro.GetString("IDS_ExitApp_Text_1");

            instance.ShowDialog_OkCancel(title, msg, ok, cancel);
        }

        /// <summary>
        /// 네트워크 오류 팝업.
        /// </summary>
        public static void PopupNetworkError(System.Action ok, System.Action cancel)
        {
            if (null == instance)
                return;

            string title = UIScreen_Intro.GetString("IDS_NETWORKERROR_04");
            string msg = UIScreen_Intro.GetString("IDS_NETWORKERROR_01");

            instance.ShowDialog_OkCancel(title, msg, ok, cancel);
        }

        public static void PopupFriend_AddFriendReqComplete(System.Action ok)
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_FRIENDS_title_9");
            string msg = DataManager.GetString("IDS_FRIENDS_title_10");

            instance.ShowDialog_Confirm(title, msg, ok);
        }
        public static void PopupExitDungeon_Normal(System.Action ok, System.Action cancel)
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_EXITDUNGEON_title_1");
            string msg = DataManager.GetString("IDS_EXITDUNGEON_text_1");

            instance.ShowDialog_OkCancel(title, msg, ok, cancel);
        }

        public static void PopupShopItemBuyComplete(System.Action ok)
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_SHOP_purchase_1");
            string msg = DataManager.GetString("IDS_SHOP_purchase_2");

            instance.ShowDialog_Ok(title, msg, ok);
        }

        public static void PopupExitDungeon_Special(System.Action ok, System.Action cancel)
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_EXITDUNGEON_title_2");
            string msg = DataManager.GetString("IDS_EXITDUNGEON_text_2");

            instance.ShowDialog_OkCancel(title, msg, ok, cancel);
        }

        public static void ErrorPopup_Coin()
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_Error_Text_1");
            string msg = DataManager.GetString("IDS_Error_Text_2");
            // Builds a GoShop dialog whose first action is GotoRechargeShop. It adds it directly
            // with the same add-then-show-if-first steps the ShowDialog_ methods use.
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgType = UIPopupDialog_System.DialogType.GoShop,
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = GotoRechargeShop
            };
            instance._ReserveDialogList.Add(info);
            // A count of 1 means the list was empty before this add. Example: dialog A is added
            // (count 1), shown, and removed in its callback (count 0). Dialog B is then added
            // while A is still visible (count 1), but ShowNextDialog returns because A is showing,
            // so B waits at index 0.
            if (instance._ReserveDialogList.Count == 1)
                instance.ShowNextDialog();
        }

        public static void ShowGotoMarketPopup()
        {
            var title = UIScreen_Intro.GetString("IDS_NOTIMESSAGE_02");
            var body = UIScreen_Intro.GetString("IDS_NOTIMESSAGE_05");
            
            // The OK action opens the store page and then quits the application.
            instance.ShowDialog_Ok(title, body, () => {
                Application.OpenURL("market://details?id=com.example.game");
                GameApplication.Quit();
            });
        }

        public static void ShowInvalidError()
        {
            var title = UIScreen_Intro.GetString("IDS_NoticeMess_03");
            var body = UIScreen_Intro.GetString("IDS_NoticeMess_04");
            
            // Confirming returns the game to the Intro scene.
            instance.ShowDialog_Ok(title, body, GotoIntro);
        }

        public static void ShowInvalidUser()
        {
            var title = UIScreen_Intro.GetString("IDS_NoticeMess_01");
            var body = UIScreen_Intro.GetString("IDS_NoticeMess_02");
            
            instance.ShowDialog_Ok(title, body, ()=>{
                GameApplication.Quit();
            });
        }
	
        public static void ErrorPopup_GotoSession()
        {
            if (null == instance)
                return;

            var title = DataManager.GetString("IDS_TimeOut_01");
            var body = DataManager.GetString("IDS_TimeOut_02");

            instance.ShowDialog_Confirm(title, body, GotoIntro);
        }

        public static void ErrorPopup_Ruby()
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_Error_Text_3");
            string msg = DataManager.GetString("IDS_Error_Text_4");
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgType = UIPopupDialog_System.DialogType.GoShop,
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = GotoRechargeShop
            };
            instance._ReserveDialogList.Add(info);
            if (instance._ReserveDialogList.Count == 1)
                instance.ShowNextDialog();
        }

        static void GotoRechargeShop()
        {
            // OnButtonShop runs first, and the shop screen is then looked up as a child of the
            // lobby. This relies on UIScreen_Lobby.instance being set.
            UIScreen_Lobby.instance.OnButtonShop();

            UIScreen_Shop screen_shop = UIScreen_Lobby.instance.FindChild<UIScreen_Shop>();

            screen_shop.OnButtonRecharge();
        }

        static void GotoIntro()
        {
            GameApplication.ChangeScene(GameApplication.Scene.Intro);
        }

        public static void ErrorPopup_Key()
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("");
            string msg = DataManager.GetString("");

            instance.ShowDialog_Ok(title, msg, null);
        }

        public static void ErrorPopup_UnlockCondition()
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("");
            string msg = DataManager.GetString("");

            instance.ShowDialog_Ok(title, msg, null);
        }

        public static void Popup_ChangeIndunConfirm(System.Action ok)
        {
            if (null == instance)
                return;

            string title = DataManager.GetString("IDS_ChangeDungeon_Text_1");
            string msg = DataManager.GetString("IDS_ChangeDungeon_Text_2");

            instance.ShowDialog_Confirm(title, msg, ok);
        }


        /// <summary>
        /// Shows the head of the dialog list unless a system dialog is already visible. In that
        /// case the entry stays at index 0.
        /// </summary>
        public void ShowNextDialog()
        {
            if (_ReserveDialogList.Count == 0)
                return;

            // A dialog still on screen waits for its answer; its buttons ask for the next one.
            UIPopupDialog_System shown = FindChild<UIPopupDialog_System>("UIPopupDialog_System");
            if (null != shown && shown.IsShow())
                return;

            // The entry is read here but removed only inside the callback. Until the callback
            // runs, index 0 still holds it, so another call would pick the same entry.
            UIPopupDialog_System.DialogInfo info = _ReserveDialogList[0];
            ShowDlg<UIPopupDialog_System>("UIPopupDialog_System", false, (dlg) =>
            {
                dlg.UpdateDialogInfo(info);
                _ReserveDialogList.RemoveAt(0);
            });
        }

        /// <summary>
        /// Unlike ShowNextDialog, this does not check whether a message is already on screen.
        /// </summary>
        public void ShowNextTextMessage()
        {
            if (_ReserveTextMessageList.Count == 0)
                return;

            UIPopupDialog_SystemMessage.DialogInfo info = _ReserveTextMessageList[0];
            ShowDlg<UIPopupDialog_SystemMessage>("UIPopupDialog_SystemMessage", false, (dlg) =>
            {
                dlg.UpdateDialogInfo(info);
                _ReserveTextMessageList.RemoveAt(0);
            });
        }

        /// <summary>
        /// Queues a message shown for the given duration. The count check starts display only when
        /// no message was waiting.
        /// </summary>
        public void ShowTextMessage(string msg, float duration)
        {
            UIPopupDialog_SystemMessage.DialogInfo info = new UIPopupDialog_SystemMessage.DialogInfo()
            {
                dlgDuration = duration,
                dlgMessage = msg
            };
            _ReserveTextMessageList.Add(info);
            if (_ReserveTextMessageList.Count == 1)
                ShowNextTextMessage();
        }

        // 확인
        public void ShowDialog_Confirm(string title, string msg, System.Action ok)
        {
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = ok
            };
            _ReserveDialogList.Add(info);
            if (_ReserveDialogList.Count == 1)
                ShowNextDialog();
        }

        // OK버튼만
        public void ShowDialog_Ok(string title, string msg, System.Action ok)
        {
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgType = UIPopupDialog_System.DialogType.Ok,
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = ok
            };
            _ReserveDialogList.Add(info);
            if (_ReserveDialogList.Count == 1)
                ShowNextDialog();
        }

        // OK or Cancel버튼
        public void ShowDialog_OkCancel(string title, string msg, System.Action ok, System.Action cancel)
        {
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgType = UIPopupDialog_System.DialogType.OkCancel,
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = ok,
                delegateArg2 = cancel
            };
            _ReserveDialogList.Add(info);
            if (_ReserveDialogList.Count == 1)
                ShowNextDialog();
        }

        // YES or No버튼
        public void ShowDialog_YesNo(string title, string msg, System.Action yes, System.Action no)
        {
            UIPopupDialog_System.DialogInfo info = new UIPopupDialog_System.DialogInfo()
            {
                dlgType = UIPopupDialog_System.DialogType.YesNo,
                dlgMsg = msg,
                dlgTitle = title,
                delegateArg1 = yes,
                delegateArg2 = no
            };
            _ReserveDialogList.Add(info);
            if (_ReserveDialogList.Count == 1)
                ShowNextDialog();
        }
    }
}
