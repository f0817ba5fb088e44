/*
 * Shows the indun name and an info label for a deck, but only when its battle was created in camp
 * mode; otherwise both groups are hidden. SetDeckInfo caches the deck, the dungeon row, the stage
 * row and the deck's RPG player, then refreshes. OnShowUI and wave-clear events for the same deck
 * refresh again. Wave-start events are matched by deck but change nothing on screen.
 */
using ExcelData;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_PlayInfo_Farming")]
    public class UIDialog_InGame_PlayInfo_Farming : UIDialogBase
    {
        [SerializeField]
        GameObject _Group_IndunName;

        [SerializeField]
        UILabel _Label_IndunName;

        [SerializeField]
        GameObject _Group_IndunInfo;

        [SerializeField]
        UILabel _Label_IndunInfo;

        NetCommon.DeckInfo _DeckInfo;

        ExcelData.Data_StageInstanceDungeon _IndunData;

        ExcelData.Data_StageInfoBase _StageData;

        InGame.RPG_Player _RPGPlayer;

        /// <summary>
        /// Emptied on every SetDeckInfo so a new deck starts with no rewards listed.
        /// </summary>
        public List<NetCommon.ItemInfo> _RewardItemList = new List<NetCommon.ItemInfo>();

        public void SetDeckInfo(NetCommon.DeckInfo deckInfo)
        {
            _RewardItemList.Clear();
            _DeckInfo = deckInfo;
            _IndunData = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);
            // Stage rows are keyed by the pair (indun id, recent stage id).
            _StageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
            // UpdateUI reads this player's BattleInfo whenever _DeckInfo is set, so the lookup
            // must find a player for the deck id.
            _RPGPlayer = Utility.Singleton< InGame.GameManagerInterface>.Instance.GetRPGByDeckID(deckInfo.ID);
            UpdateUI();
        }

        protected override void OnShowUI()
        {
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (this._DeckInfo == null)
            {
                return;
            }

            // In camp mode the info label shows the localized IDS_MAINMENU_101 text in place of
            // battle details.
            if(this._RPGPlayer.BattleInfo.createInfo.isCampMode)
            {
                _Group_IndunInfo.SetActive(true);
                _Group_IndunName.SetActive(true);
                _Label_IndunName.text = ExcelData.DataManager.GetString(_IndunData.Name);
                _Label_IndunInfo.text = ExcelData.DataManager.GetString("IDS_MAINMENU_101");
            }
            else
            {
                _Group_IndunInfo.SetActive(false);
                _Group_IndunName.SetActive(false);
            }
        }
            
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveClear, gameObject, OnEvent_BattleDeck_RPG_StageWaveClear);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_BattleDeck_RPG_StageWaveClear(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            NetCommon.S2C_Deck_Indun_Wave_Complete waveComplete = args[1] as NetCommon.S2C_Deck_Indun_Wave_Complete;

            // Events from other decks are ignored by comparing deck ids.
            if(deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

            UpdateUI();
        }

        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            int currentWave = (int)args[1];

            if (deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

        }
    }
}
