/*
 * Shows the stage-failure dialog for one deck. SetDeckInfo stores the deck, looks up the stage
 * table row for the deck's current stage and then calls UpdateUI. The camp and retry buttons send
 * that stored deck out as the DeckGoCamp or DeckGoReady UI event, and they do nothing until a deck
 * has been set.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_StageFail")]
    public class UIDialog_InGame_StageFail : UIDialogBase
    {
        [SerializeField] private UILabel        _Label_Message;
        [SerializeField] private UILabel        _Label_RestartRuby_Price;
        [SerializeField] private UIButton       _Button_Camp;
        [SerializeField] private UIButton       _Button_StartStage1;
        [SerializeField] private UIButton       _Button_StartLastStage;

        private DeckInfo                        _DeckInfo;
        private Data_StageInfo_Normal           _StageData;

        public void SetDeckInfo(DeckInfo deckInfo)
        {
            _DeckInfo   = deckInfo;
            // The stage row is found by the key pair (IndunID, RecentStageID), and deckInfo is
            // read without a null check, so a null deck throws here.
            _StageData  = ExcelData.DataManager.GetStageInfo<Data_StageInfo_Normal>(new ExcelData.TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));

            UpdateUI();
        }

        public override void UpdateUI()
        {

        }

        public void OnButton_Camp()
        {
            if (_DeckInfo == null)
            {
                return;
            }

            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
        }
        public void OnButton_Retry()
        {
            if (_DeckInfo == null)
            {
                return;
            }
            
            UIEventCallback.EventCall(UIEvent.DeckGoReady, _DeckInfo);
        }
    }
}
