/*
 * Shows the win or lose sprite for an arena result. On Back it raises DeckGoCamp for the deck and
 * hides itself. InitDeckInfo must run first, since it is the only place _DeckInfo and _IsWin are
 * set.
 */
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_StageArenaComplete")]
    public class UIDialog_InGame_StageArenaComplete : UIDialogBase
    {
        [UnityEngine.SerializeField]
        UISprite _Sprite_Win;

        [UnityEngine.SerializeField]
        UISprite _Sprite_Lose;

        NetCommon.DeckInfo _DeckInfo;

        bool _IsWin;

        public void InitDeckInfo(NetCommon.DeckInfo info, bool isWin)
        {
            _DeckInfo = info;
            _IsWin = isWin;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Exactly one of the two sprites is active, chosen by _IsWin.
            _Sprite_Win.gameObject.SetActive(_IsWin);
            _Sprite_Lose.gameObject.SetActive(false == _IsWin);
        }

        #region OnButton
        public void OnButton_Back()
        {
            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
            Hide();
        }
        #endregion
    }
}
