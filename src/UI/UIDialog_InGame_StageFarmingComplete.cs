/*
 * Farming-complete dialog for one deck. InitDeckInfo stores the deck, and the camp and retry
 * buttons raise DeckGoCamp or DeckGoReady with it. Unlike the fail dialog, these buttons still
 * send the event when no deck has been set.
 */
using UnityEngine;
using NetCommon;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_StageFarmingComplete")]
    public class UIDialog_InGame_StageFarmingComplete : UIDialogBase
    {
        DeckInfo _DeckInfo;

        public void InitDeckInfo(DeckInfo info)
        {
            _DeckInfo = info;

            UpdateUI();
        }

        public override void UpdateUI()
        {

        }

        public void OnButton_Camp()
        {
            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
        }

        public void OnButton_Retry()
        {
            UIEventCallback.EventCall(UIEvent.DeckGoReady, _DeckInfo);
        }
    }
}
