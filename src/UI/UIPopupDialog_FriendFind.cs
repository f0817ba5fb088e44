/*
 * Implements the friend search popup. An empty name leaves it open; otherwise it raises
 * Friend_AddRequest with the typed name, the same event a recommendation row raises with a
 * nickname, and then closes.
 */
using UnityEngine;

namespace UI
{    
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupFriend/UIPopupDialog_FriendFind")]
    public class UIPopupDialog_FriendFind : UIPopupDialog
    {
        [SerializeField]
        UIInput _InputName;

        //친구찾기 팝업
        public void OnButton_FindRequest()
        {
            if (_InputName.text.Length <= 0)
                return;

            UIEventCallback.EventCall(UIEvent.Friend_AddRequest, _InputName.text);

            Hide();
        }
    }
}
