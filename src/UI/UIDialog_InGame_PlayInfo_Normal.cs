/*
 * Shows the indun name with the stage number, a wave counter, and a banner when a wave starts, for
 * one deck. Wave-clear events add the wave's coin delta and reward items to the player's
 * BattleInfo, then refresh. Subscriptions are made in OnAwakeUI while the Add/Remove hooks are
 * empty, so the handlers stay registered while the dialog is hidden.
 */
using ExcelData;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_PlayInfo_Normal")]
    public class UIDialog_InGame_PlayInfo_Normal : UIDialogBase
    {
        [SerializeField]
        GameObject _Group_Wave;

        [SerializeField]
        UILabel _Label_WaveCurrent;

        [SerializeField]
        GameObject _Group_IndunName;

        [SerializeField]
        UILabel _Label_IndunName;

        [SerializeField]
        GameObject _Group_WaveEffect;

        [SerializeField]
        UILabel _Label_WaveEffect;

        NetCommon.DeckInfo _DeckInfo;

        ExcelData.Data_StageInstanceDungeon _IndunData;

        ExcelData.Data_StageInfoBase _StageData;

        InGame.RPG_Player _RPGPlayer;

        public void SetDeckInfo(NetCommon.DeckInfo deckInfo)
        {
            _DeckInfo = deckInfo;

            // Dungeon and stage data are loaded only for a positive IndunID. Otherwise they keep
            // their earlier values (null at first), and UpdateUI then returns early.
            if(this._DeckInfo.IndunID > 0)
            {
                _IndunData = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);
                _StageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
            }
            
            // UpdateWave and the wave handlers read this player's BattleInfo, so it must exist for
            // the deck id.
            _RPGPlayer = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
            _Group_WaveEffect.SetActive(false);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if(null == _IndunData)
            {
                return;
            }

            UpdateMinimap_NormalIndun();
            UpdateWave();
        }

        void UpdateMinimap_NormalIndun()
        {
            if(null == _StageData)
            {
                return;
            }

            // Name and stage id are joined with no separator: for example "Forest" and StageId 3
            // give "Forest3".
            _Label_IndunName.text = string.Format("{0}{1}", DataManager.GetString(_IndunData.Name), _StageData.StageId);
        }

        void UpdateWave()
        {

            if (this._RPGPlayer.BattleInfo.createInfo.isCampMode)
            {
                _Label_WaveCurrent.text = ExcelData.DataManager.GetString("IDS_MAINMENU_101");
            }
            else if (null != _Label_WaveCurrent)
            {
                // The wave index is shown plus one: waveCount 0 with WaveCountTotal 5 gives
                // "WAVE1/5".
                _Label_WaveCurrent.text = string.Format("WAVE{0}/{1}", _RPGPlayer.BattleInfo.waveCount + 1, _RPGPlayer.BattleInfo.WaveCountTotal);
            }
        }

        /// <summary>
        /// Registering in OnAwakeUI rather than OnAddContentsUpdater keeps events flowing even
        /// while the dialog is not shown.
        /// </summary>
        protected override void OnAwakeUI()
        {
            base.OnAwakeUI();
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveClear, gameObject, OnEvent_BattleDeck_RPG_StageWaveClear);
        }

        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
        }

        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            int currentWave = (int)args[1];

            if (null == this._DeckInfo || deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

            UpdateUI();

            if(null != _Group_WaveEffect)
            {
                _Group_WaveEffect.SetActive(true);
            }

            // The banner text has a space, unlike the counter: waveCount 0 of 5 gives "WAVE 1/5".
            _Label_WaveEffect.text = string.Format("WAVE {0}/{1}", _RPGPlayer.BattleInfo.waveCount + 1, _RPGPlayer.BattleInfo.WaveCountTotal); 
        }

        public void OnEvent_BattleDeck_RPG_StageWaveClear(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            NetCommon.S2C_Deck_Indun_Wave_Complete waveComplete = args[1] as NetCommon.S2C_Deck_Indun_Wave_Complete;

            if (null == this._DeckInfo || deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

            // Adds only the difference from Contents_BattleDeck.WaveRewardCoinBefore: Coin 150
            // with 100 before adds 50. Items are appended as-is, without merging by ID.
            _RPGPlayer.BattleInfo._RewardCoinTotal += (waveComplete.Coin - Contents_BattleDeck.WaveRewardCoinBefore);
            _RPGPlayer.BattleInfo._RewardItemList.AddRange(waveComplete.RewardItemList);
            UpdateUI();
        }
    }
}
