/*
 * One drop-source row in the item popups: it shows the dungeon and stage of a stage record and,
 * when pressed, sends the chosen deck to that stage. The entrance button is disabled when no deck
 * was given or the stage is locked. If the deck's player is outside camp mode when the button is
 * pressed, the player is first asked to leave the current dungeon.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
    public class UIWidget_ItemInfo_WayToGet : UIWidgetBase
    {
        [SerializeField]
        private UILabel _Label_IndunName;
        [SerializeField]
        private UILabel _Label_StageName;
        [SerializeField]
        private UIButton _Button_Entrace;

        private UIPopupDialog _ParentDlg;
        private Data_StageInstanceDungeon _DataIndun;
        private Data_StageInfoBase _DataStage;        
        private NetCommon.DeckInfo _DeckInfo;

        public void InitInfo(UIPopupDialog parent, NetCommon.DeckInfo deckInfo, Data_StageInfoBase data)
        {
            _DataStage = data;
            // The dungeon record is looked up through the stage's IndunId.
            _DataIndun = DataManager.Data_StageInstanceDungeon.Find(data.IndunId);
            _DeckInfo = deckInfo;
            _ParentDlg = parent;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Label_IndunName.text = DataManager.GetString(_DataIndun.Name);
            _Label_StageName.text = string.Format(DataManager.GetString("IDS_HEROINFOPOPUP6_title_2"), _DataStage.StageId);

            bool lockIndun = _DeckInfo == null || (NetCommon.StateChecker.IsStageLock(_DataStage.IndunId, _DataStage.StageId));

            Utililty.SetButtonEnable(!lockIndun, _Button_Entrace);
        }

        public void OnButton_Select()
        {
            if(_DeckInfo == null)
            {
                return;
            }

            InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
            // Outside camp mode the change waits for the exit confirmation; cancelling runs an
            // empty callback, so nothing changes.
            if (rpg.BattleInfo.createInfo.isCampMode == false)
            {
                UIScreen_SystemPopup.PopupExitDungeon_Normal(delegate()
                {
                    ChangeSelectedIndun();
                }
                , delegate(){});
            }
            else
            {
                ChangeSelectedIndun();
            }
        }

        private void ChangeSelectedIndun()
        {
            // Tutorial popups stay open while every other popup child is hidden; the event then
            // moves the deck to the chosen dungeon and stage.
            UIScreen_Popup.instance.HideChildExceptT<UIPopupDialog_Tutorial>();
            _ParentDlg.Hide();
            UIEventCallback.EventCall(UIEvent.DeckWorldMapSelected, _DeckInfo, _DataIndun.Id, _DataStage.StageId);
            this.Hide();
        }
    }
}
