/*
 * Shows one battle deck's slot screen, which listens for deck, arena and tutorial events sent
 * through UIContentsUpdater and opens tab dialogs for the deck whose ID it holds. InitDeckInfo
 * stores the deck and then opens the hero list. Each tab method calls CloseTab first to hide any
 * tab dialog opened before. It then opens its dialog through ShowDlg and keeps a reference in the
 * callback, so later CloseTab or HideStageBonus calls can reach it. Handlers filter events by
 * deck, some against _DeckID and others against _DeckInfo.ID after a null check.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using NetCommon;
using SmoothMoves;

using UI;
using ExcelData;

namespace UI
{
    public class UIScreen_BattleDeck_SlotInfo : UIScreenBase
    {
        #region User Param
        /// <summary>
        /// Stays -1 until InitDeckInfo runs, so handlers comparing against _DeckID match no normal
        /// deck before then.
        /// </summary>
        private int                     _DeckID             = -1;
        /// <summary>
        /// Null is the locked state: UpdateState shows the unlock dialog for it, and handlers that
        /// read _DeckInfo.ID return early when it is null.
        /// </summary>
        private NetCommon.DeckInfo      _DeckInfo           = null;

        // Dlg.
        private UIDialog_BattleDeck_Farming                    _dlgFarming                = null;
        /// <summary>
        /// These fields and _dlgFarming above stay null until the matching Show method's ShowDlg
        /// callback sets them. CloseTab hides whichever are set, and several handlers use
        /// _dlgStageClearBonus to hide the bonus display.
        /// </summary>
        private UIDialog_BattleDeck_HeroList                   _dlgHeroList               = null;
        private UIDialog_BattleDeck_TacticList                 _dlgTacticList             = null;
        private UIDialog_BattleDeck_StageClearBonus            _dlgStageClearBonus        = null;
        private UIDialog_BattleDeck_BattleDeckUnlock           _dlgBattleDeckUnlock       = null;
        private UIDialog_BattleDeck_ArenaComplete              _ArenaComplete             = null;
        #endregion

        #region Initialize
        /// <summary>
        /// The fields must be set before ShowHero, because its dialog callback reads _DeckInfo.
        /// deckInfo may be null: the unlock handler passes whatever NetDataContainer returns.
        /// </summary>
        public void InitDeckInfo(int DeckID, NetCommon.DeckInfo deckInfo)
        {
            _DeckID = DeckID;
            _DeckInfo = deckInfo;

            UpdateUI();

            ShowHero();
        }
        #endregion

        #region ContentsEvent
        /// <summary>
        /// These handlers stay registered for the object's whole life. Nothing removes them one by
        /// one; they go only with the game-object-wide Remove in OnDestroyUI.
        /// </summary>
        protected override void OnAwakeUI() 
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Unlocked,               gameObject, OnEvent_BattleDeck_Unlocked); 
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Selected,               gameObject, OnEvent_BattleDeck_Selected); 

            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart,          gameObject, OnEvent_BattleDeck_RPG_StageWaveStart); 
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageStart,              gameObject, OnEvent_BattleDeck_RPG_StageStart); 
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClear,              gameObject, OnEvent_BattleDeck_RPG_StageClear);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_FarmingComplete,         gameObject, OnEvent_BattleDeck_RPG_FarmingComplete);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_FarmingCompletByTime,   gameObject, OnEvent_Deck_FarmingCompletByTime);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClearBonus,         gameObject, OnEvent_BattleDeck_StageClearBonus);

            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Play,                       gameObject, OnEvent_Arena_Play);
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Complete,                   gameObject, OnEvent_BattleDeck_Arena_Complete);
           
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate,          gameObject, OnEvent_Tutorial_ContentsUpdate);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoReady,              gameObject, OnEvent_BattleDeck_RPG_GoReady);
        }

        protected override void OnDestroyUI()
        {
            base.OnDestroyUI();
            // Called with only the game object, unlike the per-event removals in
            // OnRemoveContentsUpdater.
            UIContentsUpdater.Remove(gameObject);
        }

        public override void UpdateUI() 
        {
        }

        /// <summary>
        /// Every event added here has a matching per-event Remove in OnRemoveContentsUpdater, so
        /// both lists must be changed together.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Hero.Event.UI_ShowDlg_HeroSwitch,                 gameObject, OnEvent_UI_ShowDlg_HeroSwitch);
            UIContentsUpdater.Add(Contents_Tactic.Event.UI_ShowDlg_TacticSwitch,             gameObject, OnEvent_UI_ShowDlg_TacticSwitch);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoCamp,                   gameObject, OnEvent_UI_DeckGoCamp);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckExitIndun,                gameObject, OnEvent_UI_DeckExitIndun);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckWorldMapSelected,         gameObject, OnEvent_UI_DeckWorldMapSelected);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject, Contents_Hero.Event.UI_ShowDlg_HeroSwitch);
            UIContentsUpdater.Remove(gameObject, Contents_Tactic.Event.UI_ShowDlg_TacticSwitch);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckGoCamp);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckExitIndun);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckWorldMapSelected);
        }

        /// <summary>
        /// Here args[0] is an int deck index, not a DeckInfo. Fresh deck data is fetched from
        /// NetDataContainer before the match check. On a match the screen is fully re-initialised,
        /// which reopens the hero list.
        /// </summary>
        void OnEvent_BattleDeck_Unlocked(params object[] args)
        {
            int deckIndex = (int)args[0];
            NetCommon.DeckInfo info = NetCommon.NetDataContainer.GetDeckInfo(deckIndex);

            if (deckIndex == _DeckID)
                InitDeckInfo(_DeckID, info);
        }

        /// <summary>
        /// UpdateState acts only when _DeckInfo is still null, by opening the unlock dialog.
        /// </summary>
        void OnEvent_BattleDeck_Selected(params object[] args)
        {
            int deckIndex = (int)args[0];
            if (deckIndex == _DeckID)
                UpdateState();
        }

        /// <summary>
        /// args[0] carries the DeckInfo whose wave started, and a matching ID reopens the hero list
        /// tab.
        /// </summary>
        void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            if (deckInfo.ID == _DeckID)
            {
                Data_StageInstanceDungeon data_StageInstance = DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);

                ShowHero();
            }
        }

        /// <summary>
        /// The bonus display is hidden explicitly before ShowHero. ShowHero's CloseTab then hides
        /// the whole stage clear dialog as well.
        /// </summary>
        void OnEvent_BattleDeck_RPG_StageStart(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            if (deckInfo.ID == _DeckID)
            {
                if (null != _dlgStageClearBonus)
                    _dlgStageClearBonus.HideStageBonus();

                ShowHero();
            }
        }

        /// <summary>
        /// Only the bonus display is hidden, and the current tab stays open.
        /// </summary>
        void OnEvent_Arena_Play(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            if (deckInfo.ID == _DeckID)
            {
                if (null != _dlgStageClearBonus)
                    _dlgStageClearBonus.HideStageBonus();
            }
        }

        /// <summary>
        /// args[1] is the stage-complete response, and only a Success result opens the clear
        /// dialog. The null check is needed because the match uses _DeckInfo.ID.
        /// </summary>
        void OnEvent_BattleDeck_RPG_StageClear(params object[] args)
        {
            if (_DeckInfo == null)
                return;

            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            NetCommon.S2C_Deck_Indun_Stage_Complete res = (NetCommon.S2C_Deck_Indun_Stage_Complete)args[1];
            if (deckInfo.ID == _DeckInfo.ID && res.ResultType == NetCommon.StageResultType.Success)
            {
                ShowStageClearIndun(deckInfo, res);
            }
        }

        /// <summary>
        /// Any farming end type other than Cancel opens the clear dialog with the farming rewards.
        /// </summary>
        void OnEvent_BattleDeck_RPG_FarmingComplete(params object[] args)
        {
            if (_DeckInfo == null)
                return;

            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            NetCommon.S2C_Deck_Indun_Farming_Complete res = (NetCommon.S2C_Deck_Indun_Farming_Complete)args[1];
            if (deckInfo.ID == _DeckInfo.ID && res.FarmingEndType != NetCommon.FarmingEndType.Cancel)
            {
                ShowStageClearFarmingIndun(deckInfo, res);
            }
        }
        
        void OnEvent_Deck_FarmingCompletByTime(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            if (deckInfo.ID == _DeckID){ }
        }
        
        /// <summary>
        /// args[1] is the arena result, passed unchanged to the arena complete dialog.
        /// </summary>
        void OnEvent_BattleDeck_Arena_Complete(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            NetCommon.S2C_Arena_Complete res = (NetCommon.S2C_Arena_Complete)args[1];
            
            if (deckInfo.ID == _DeckID){
                ShowArenaComplete(deckInfo, res);
            }
        }

        /// <summary>
        /// This does not open a dialog. ShowStageClearBonus only fills in an already visible stage
        /// clear dialog.
        /// </summary>
        void OnEvent_BattleDeck_StageClearBonus(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            NetCommon.S2C_Deck_Indun_Stage_ClearBonus res = (NetCommon.S2C_Deck_Indun_Stage_ClearBonus)args[1];
            if (deckInfo.ID == _DeckID){
                ShowStageClearBonus(deckInfo, res);
            }
                
        }

        /// <summary>
        /// args[0] is the deck and args[1] the slot to switch. The popup opens on top of the
        /// current tab.
        /// </summary>
        void OnEvent_UI_ShowDlg_HeroSwitch(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            int slotID = (int)args[1];
            if (deckInfo.ID == _DeckID)
                ShowHeroSwitch(slotID);
        }

        /// <summary>
        /// Only the slot screen whose deck ID matches opens the popup.
        /// </summary>
        void OnEvent_UI_ShowDlg_TacticSwitch(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            int slotID = (int)args[1];
            if (deckInfo.ID == _DeckID)
                ShowTacticSwitch(slotID);
        }
        
        /// <summary>
        /// args[0] is cast before the null check. The match is against _DeckInfo.ID, so nothing
        /// happens while the deck is locked.
        /// </summary>
        void OnEvent_UI_DeckGoCamp(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            
            if (_DeckInfo == null)
                return;

            if (deckInfo.ID == _DeckInfo.ID)
            {
                ShowHero();
                
                if (null != _dlgStageClearBonus)
                    _dlgStageClearBonus.HideStageBonus();
                
            }
        }
        
        /// <summary>
        /// The match uses _DeckInfo.ID, so exiting does nothing for a deck whose info is null.
        /// </summary>
        void OnEvent_UI_DeckExitIndun(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            

            if (_DeckInfo == null)
                return;

            if (deckInfo.ID == _DeckInfo.ID)
                ShowHero();
        }
        
        /// <summary>
        /// Returns early for other decks, then shows the hero list for this one.
        /// </summary>
        void OnEvent_UI_DeckWorldMapSelected(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];

            if (deckInfo.ID != _DeckID)
                return;

            ShowHero();
        }

        void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            {
                if (_DeckID != 0)
                    return;

                Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)((int)args[0]);
                int floor = (int)args[1];
            }
        }

        /// <summary>
        /// Public, unlike the other handlers. The hero list is reopened first, and then the bonus
        /// display is hidden on the stage clear dialog that CloseTab already hid.
        /// </summary>
        public void OnEvent_BattleDeck_RPG_GoReady(params object[] args)
        {
            NetCommon.DeckInfo info = (NetCommon.DeckInfo)args[0];

            if (info.ID != _DeckID)
                return;

            ShowHero();

            if (null != _dlgStageClearBonus)
                _dlgStageClearBonus.HideStageBonus();

        }
        #endregion
        #region Logic Func Group
        /// <summary>
        /// Only the null case does anything, by opening the unlock tab.
        /// </summary>
        private void UpdateState()
        {
            if (_DeckInfo == null)
            {
                ShowBattleDeckUnlock();
            }
            else
            {
            }
        }
        /// <summary>
        /// Opened through UIScreen_Popup without CloseTab, so the current tab stays behind the
        /// world map popup.
        /// </summary>
        public void ShowIndunSelect()
        {
            UIScreen_Popup.Show<UIPopupDialog_WorldMap>("UIPopupDialog_WorldMap", false,
                (UIPopupDialog_WorldMap dlg) =>
                {
                    dlg.Init(_DeckInfo);
                });
        }

        /// <summary>
        /// The farming hero list comes from the shared user info, not from this deck's DeckInfo.
        /// </summary>
        public void ShowFarmingInfo()
        {
            CloseTab();

            ShowDlg<UIDialog_BattleDeck_Farming>("UIDialog_BattleDeck_Farming", false,
                (UIDialog_BattleDeck_Farming dlg) =>
                {
                    _dlgFarming = dlg;
                    dlg.InitDeckInfo(_DeckInfo, NetCommon.NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo.HeroInfoList);
                });
        }

        /// <summary>
        /// Reached from InitDeckInfo and most deck events, so it acts as this screen's default tab.
        /// </summary>
        public void ShowHero()
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_HeroList>("UIDialog_BattleDeck_HeroList", false,
                (UIDialog_BattleDeck_HeroList dlg) =>
                {
                    _dlgHeroList = dlg;
                    dlg.InitDeckInfo(_DeckInfo);
                });
        }

        public void ShowTactic()
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_TacticList>("UIDialog_BattleDeck_TacticList", false,
                (UIDialog_BattleDeck_TacticList dlg) =>
                {
                    _dlgTacticList = dlg;
                    dlg.InitDeckInfo(0);
                });
        }

        /// <summary>
        /// Only the deck ID is passed, since _DeckInfo is null while the deck is locked.
        /// </summary>
        public void ShowBattleDeckUnlock()
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_BattleDeckUnlock>("UIDialog_BattleDeck_BattleDeckUnlock", true,
                (UIDialog_BattleDeck_BattleDeckUnlock dlg) =>
                {
                    _dlgBattleDeckUnlock = dlg;
                    dlg.InitDeckInfo(_DeckID);
                });
        }
                
        /// <summary>
        /// The hammer counts passed are gains, found by subtracting the Before values stored in
        /// Contents_BattleDeck. For example, 3 before and 5 in the response gives the dialog 2.
        /// </summary>
        public void ShowStageClearIndun(NetCommon.DeckInfo info, NetCommon.S2C_Deck_Indun_Stage_Complete res)
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_StageClearBonus>("UIDialog_BattleDeck_StageClearBonus", false,
                (UIDialog_BattleDeck_StageClearBonus dlg) =>
                {
                    _dlgStageClearBonus = dlg;
                    _dlgStageClearBonus.InitDeckInfo(info, res.RewardItemList, res.BonusItemList, 
                    res.AdvancedHammer - Contents_BattleDeck.StageCompleteAdvancedHammerBefore, res.NormalHammer - Contents_BattleDeck.StageCompleteNormalHammerBefore);
                });
        }

        /// <summary>
        /// Farming passes 0 for both hammer gains and shows only the reward and bonus item lists.
        /// </summary>
        public void ShowStageClearFarmingIndun(NetCommon.DeckInfo info, NetCommon.S2C_Deck_Indun_Farming_Complete res)
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_StageClearBonus>("UIDialog_BattleDeck_StageClearBonus", false,
                (UIDialog_BattleDeck_StageClearBonus dlg) =>
                {
                    _dlgStageClearBonus = dlg;
                    _dlgStageClearBonus.InitDeckInfo(info, res.RewardItemList, res.BonusItemList, 0, 0);
                });
        }

        /// <summary>
        /// A bonus that arrives while the stage clear dialog is missing or hidden is dropped, not
        /// shown later.
        /// </summary>
        public void ShowStageClearBonus(NetCommon.DeckInfo info, NetCommon.S2C_Deck_Indun_Stage_ClearBonus res)
        {
            if (null == _dlgStageClearBonus || false == _dlgStageClearBonus.IsShow())
                return;

            _dlgStageClearBonus.InitBonus(res.BonusItemInfo);
        }

        public void ShowArenaComplete(NetCommon.DeckInfo info, NetCommon.S2C_Arena_Complete res)
        {
            CloseTab();
            ShowDlg<UIDialog_BattleDeck_ArenaComplete>("UIDialog_BattleDeck_ArenaComplete", false,
                (UIDialog_BattleDeck_ArenaComplete dlg) =>
                {
                    _ArenaComplete = dlg;
                    _ArenaComplete.InitDeckInfo(info, res);
                });
        }

        /// <summary>
        /// A popup over the current tab, with no CloseTab. The deck info and slot ID are captured
        /// for the callback.
        /// </summary>
        public void ShowHeroSwitch(int slotID)
        {
            UIScreen_Popup.Show<UIPopupDialog_HeroSwitch>("UIPopupDialog_HeroSwitch", false,
                (UIPopupDialog_HeroSwitch dlg) =>
                {
                    dlg.InitDeckInfo(_DeckInfo, slotID);
                });
        }

        public void ShowTacticSwitch(int slotID)
        {
            UIScreen_Popup.Show<UIPopupDialog_TacticSwitch>("UIPopupDialog_TacticSwitch", false,
                (UIPopupDialog_TacticSwitch dlg) =>
                {
                    dlg.InitDeckInfo(slotID);
                });
        }

        /// <summary>
        /// Dialogs are hidden but their references are kept. Later HideStageBonus calls can
        /// therefore still reach a stage clear dialog that is no longer shown.
        /// </summary>
        private void CloseTab()
        {
            if (null != _dlgHeroList)
                _dlgHeroList.Hide();

            if (null != _dlgTacticList)
                _dlgTacticList.Hide();

            if (null != _dlgBattleDeckUnlock)
                _dlgBattleDeckUnlock.Hide();

            if (null != _dlgStageClearBonus)
                _dlgStageClearBonus.Hide();

            if (null != _dlgFarming)
                _dlgFarming.Hide();

            if (null != _ArenaComplete)
                _ArenaComplete.Hide();
        }
        #endregion
    }
}
