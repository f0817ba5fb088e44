/*
 * Stage-clear panel that picks its follow-up buttons from the dungeon type, hell mode, and whether
 * the cleared stage is the dungeon's last. All buttons start disabled and are enabled only when
 * UI_BonusItemSelected arrives. Camp and NextStage advance the deck's recent stage, capped at
 * StageCount, before raising their events.
 */
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_StageClear")]
    public class UIDialog_InGame_StageClear : UIDialogBase
    {
        [SerializeField]
        UIButton _Button_Camp;

        [SerializeField]
        UIButton _Button_NextStage;

        [SerializeField]
        UIButton _Button_WorldMap;

        [SerializeField]
        UIButton _Button_Retry;

        NetCommon.DeckInfo _DeckInfo;

        bool _IsHellMode;

        ExcelData.Data_StageInstanceDungeon _DataIndun;

        public void InitDeckInfo(NetCommon.DeckInfo info)
        {
            _DeckInfo = info;
            _DataIndun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(info.IndunID);
            // Hell mode is read once, at init, from the deck's RPG player battle create info.
            _IsHellMode = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID).BattleInfo.createInfo.isHellMode;
            UpdateUI();
        }

        /// <summary>
        /// Overrides visibility of all four buttons; the next UpdateUI resets it to the rule-based
        /// layout.
        /// </summary>
        public void SetVisibleButtons(bool v)
        {
            _Button_Camp.gameObject.SetActive(v);
            _Button_NextStage.gameObject.SetActive(v);
            _Button_WorldMap.gameObject.SetActive(v);
            _Button_Retry.gameObject.SetActive(v);
        }

        /// <summary>
        /// Camp is always visible. For Normal and Tutorial dungeons exactly one more button shows:
        /// Retry in hell mode, WorldMap on the last stage, otherwise NextStage. With StageCount 10,
        /// RecentStageID 10 shows WorldMap and 7 shows NextStage. Other dungeon types show Camp and
        /// Retry.
        /// </summary>
        public override void UpdateUI()
        {
            _Button_Camp.gameObject.SetActive(true);
            _Button_NextStage.gameObject.SetActive(false);
            _Button_WorldMap.gameObject.SetActive(false);
            _Button_Retry.gameObject.SetActive(false);

            if (_DataIndun.DungeonType == ExcelData.DungeonType.Normal || _DataIndun.DungeonType == ExcelData.DungeonType.Tutorial)
            {
                if(_IsHellMode)
                {
                    _Button_Retry.gameObject.SetActive(true);
                }
                else if (_DataIndun.StageCount == _DeckInfo.RecentStageID)
                {
                    _Button_WorldMap.gameObject.SetActive(true);
                }
                else
                {
                    _Button_NextStage.gameObject.SetActive(true);
                }

            }
            else
            {
                _Button_Camp.gameObject.SetActive(true);
                _Button_Retry.gameObject.SetActive(true);
            }

            // The buttons stay disabled until OnEvent_BonusItemSelected enables them.
            Utililty.SetButtonEnable(false, _Button_Camp);
            Utililty.SetButtonEnable(false, _Button_NextStage);
            Utililty.SetButtonEnable(false, _Button_WorldMap);
            Utililty.SetButtonEnable(false, _Button_Retry);
        }

        #region OnButton
        public void OnButton_Camp()
        {
            ExcelData.Data_StageInstanceDungeon data = ExcelData.DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);
            if (data.DungeonType == ExcelData.DungeonType.Normal || data.DungeonType == ExcelData.DungeonType.Tutorial)
            {
                // Advances to the next stage but never past the last: 7 of 10 becomes 8, and 10 of
                // 10 stays 10. Other dungeon types keep their stage id.
                _DeckInfo.SetRecentStageID(_DeckInfo.IndunID, Mathf.Min(data.StageCount, _DeckInfo.RecentStageID + 1));
            }

            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
        }

        public void OnButton_NextStage()
        {
            ExcelData.Data_StageInstanceDungeon data = ExcelData.DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);
            if (data.DungeonType == ExcelData.DungeonType.Normal || data.DungeonType == ExcelData.DungeonType.Tutorial)
            {
                _DeckInfo.SetRecentStageID(_DeckInfo.IndunID, Mathf.Min(data.StageCount, _DeckInfo.RecentStageID + 1));
            }

            UIEventCallback.EventCall(UIEvent.DeckPlayNextStage, _DeckInfo);
        }

        public void OnButton_WorldMap()
        {
            UIScreen_Popup.Show<UIPopupDialog_WorldMap>("UIPopupDialog_WorldMap", false, (dlg) => { dlg.Init(this._DeckInfo); });
        }

        public void OnButton_Retry()
        {
            // Retry leaves the stage id unchanged and sends the deck back to the ready state.
            UIEventCallback.EventCall(UIEvent.DeckGoReady, _DeckInfo);
        }
        #endregion
        
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_BonusItemSelected, gameObject, OnEvent_BonusItemSelected);
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        void OnEvent_BonusItemSelected(params object[] args)
        {
            Utililty.SetButtonEnable(true, _Button_Camp);
            Utililty.SetButtonEnable(true, _Button_NextStage);
            Utililty.SetButtonEnable(true, _Button_WorldMap);
            Utililty.SetButtonEnable(true, _Button_Retry);
        }

        void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep type = (Contents_Tutorial.TutorialStep)(int)args[0];
            int param1 = (int)args[1];
        }
    }
}
