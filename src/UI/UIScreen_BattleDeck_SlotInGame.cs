/*
 * Manages the in-game dialogs for one battle-deck slot, identified by _DeckID, and keeps that
 * deck's data in _DeckInfo. It listens to battle-deck, arena and tutorial content events. Each
 * handler first checks that the event is for this deck and often re-fetches _DeckInfo from
 * NetDataContainer. It then redraws through UpdateState, ShowPlayInfo, ShowIndunReady or one of
 * the result-dialog Show methods. The dialog chosen depends on the DungeonType of the deck's
 * IndunID in the Data_StageInstanceDungeon table. Subscriptions made in OnAddContentsUpdater are
 * matched by removals in OnRemoveContentsUpdater; the three made in OnAwakeUI are not removed
 * there.
 */
using UnityEngine;
using ExcelData;
using NetCommon;
using InGame;

namespace UI
{
    public class UIScreen_BattleDeck_SlotInGame : UIScreenBase
    {
        /// <summary>
        /// Hold the last result dialogs handed back by ShowDlg. Each is set inside its Show
        /// method's callback and is otherwise only written, never read, in this class.
        /// </summary>
        private UIDialog_InGame_IndunClear          _IndunClear;
        private UIDialog_InGame_StageFail           _StageFail;

        private UIDialog_InGame_PlayInfo_Camp       _CampMode;
        private UIDialog_InGame_StageClear          _StageClear;
        private UIDialog_InGame_StageSpecialComplete _SpecialStageComplete;
        private UIDialog_InGame_StageArenaComplete   _StageArenaComplete;

        /// <summary>
        /// Most handlers compare incoming decks against _DeckID. _DeckInfo is the data passed to
        /// every dialog, and it stays null until InitDeckInfo supplies a deck.
        /// </summary>
        private int                     _DeckID;
        private DeckInfo                _DeckInfo;

        /// <summary>
        /// Stage-clear, farming-complete and arena-complete are registered here instead of in
        /// OnAddContentsUpdater, and OnRemoveContentsUpdater does not remove them.
        /// </summary>
        protected override void OnAwakeUI()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClear      , gameObject, OnEvent_BattleDeck_RPG_StageClear);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_FarmingComplete , gameObject, OnEvent_BattleDeck_RPG_FarmingComplete);

            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Complete, gameObject, OnEvent_Arena_Complete);
        }

        /// <summary>
        /// Stores the ID and the deck as given, without checking that deckInfo.ID equals DeckID.
        /// OnEvent_BattleDeck_RPG_FarmingComplete compares against _DeckInfo.ID, while the other
        /// handlers use _DeckID, so the two are expected to match.
        /// </summary>
        public void InitDeckInfo(int DeckID, DeckInfo deckInfo)
        {
            _DeckID     = DeckID;
            _DeckInfo   = deckInfo;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            UpdateState();
        }

        #region ContentsUpdater

        /// <summary>
        /// Every Add here needs a matching Remove in OnRemoveContentsUpdater, because that method
        /// removes each event one by one rather than everything for the gameObject.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Selected           , gameObject, OnEvent_BattleDeck_Selected);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Unlocked           , gameObject, OnEvent_BattleDeck_Unlocked);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageStart          , gameObject, OnEvent_BattleDeck_RPG_StageStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_FarmingCompletByTime, gameObject, OnEvent_Deck_FarmingCompletByTime);

            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Play, gameObject, OnEvent_Arena_Play);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_IndunChange         , gameObject, OnEvent_BattleDeck_RPG_IndunChange);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart      , gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoCamp           , gameObject, OnEvent_IU_DeckGoCamp);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckWorldMapSelected , gameObject, OnEvent_UI_DeckWorldMapSelected);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoReady          , gameObject, OnEvent_UI_DeckGoReady);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckExitIndun        , gameObject, OnEvent_UI_DeckExitIndun);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_IndunClearHelp       , gameObject, OnEvent_UI_IndunClearHelp);

            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.Deck_Selected);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.Deck_Unlocked);

            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.RPG_StageStart);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.Deck_FarmingCompletByTime);

            UIContentsUpdater.Remove(gameObject, Contents_Arena.Event.Arena_Play);

            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.RPG_IndunChange);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.RPG_StageWaveStart);

            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckGoCamp);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckGoReady);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckWorldMapSelected);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_DeckExitIndun);
            UIContentsUpdater.Remove(gameObject, Contents_BattleDeck.Event.UI_IndunClearHelp);

            UIContentsUpdater.Remove(gameObject, Contents_Tutorial.Event.Event_ContentsUpdate);
        }

        /// <summary>
        /// Only unboxes the deck ID from args[0]. The explicit cast throws InvalidCastException if
        /// args[0] is not a boxed int.
        /// </summary>
        public void OnEvent_BattleDeck_Selected(params object[] args)
        {
            int deckID = (int)args[0];
        }

        public void OnEvent_BattleDeck_Unlocked(params object[] args)
        {
            int deckID = (int)args[0];
            // Unlock events for other slots are ignored. For this slot the dialogs are rebuilt
            // from the current _DeckInfo.
            if (deckID != _DeckID)
                return;

            UpdateState();
        }

        public void OnEvent_BattleDeck_RPG_StageStart(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            if (deckInfo.ID != _DeckID)
                return;

            // Any hero talk left from the previous stage is cleared before UpdateState rebuilds
            // the play-info dialogs.
            RemoveAllTalk();
            UpdateState();
        }

        public void OnEvent_Deck_FarmingCompletByTime(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            if (deckInfo.ID != _DeckID)
                return;

            // A farming run that ends on time reuses the stage-clear dialog with its buttons
            // hidden; see ShowStageClearFarmingComplete.
            ShowStageClearFarmingComplete();
        }

        //////////////////////////////////////////////////////////////////////////

        public void OnEvent_Arena_Play(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            // Compares against _DeckID, so this also works if the event
            // arrives before InitDeckInfo has set a deck.
            if (deckInfo.ID != _DeckID)
                return;

            RemoveAllTalk();
            UpdateState();
        }

        //////////////////////////////////////////////////////////////////////////

        public void OnEvent_BattleDeck_RPG_IndunChange(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            // Compares against _DeckID, like the other handlers, so it does not need a non-null
            // deck.
            if (deckInfo.ID != _DeckID)
                return;

            UpdateState();
        }

        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
        }

        public void OnEvent_BattleDeck_RPG_StageClear(params object[] args)
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            // args[1] carries the server's stage result. Only Success and Fail are handled; any
            // other ResultType leaves the dialogs unchanged.
            S2C_Deck_Indun_Stage_Complete res = (S2C_Deck_Indun_Stage_Complete)args[1];
            if (deckInfo.ID != _DeckID)
                return;

            if (res.ResultType == StageResultType.Success)
            {
                // The dungeon is looked up from _DeckInfo, not from the event's deck, and
                // _DeckInfo is not checked for null here. Find is called without the false
                // argument and its result is used directly, unlike in ShowPlayInfo.
                Data_StageInstanceDungeon dungeonData = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);

                // Normal and Tutorial show the stage-clear dialog plus a hero talk. Mining, Boss,
                // Hero, Arcade and Training show the special-complete dialog. Farming, Arena and
                // any other type show nothing on success.
                if (dungeonData.DungeonType == DungeonType.Normal || dungeonData.DungeonType == DungeonType.Tutorial)
                {
                    ShowStageClear();
                    ShowHeroTalk(res);
                }
                else if (dungeonData.DungeonType == DungeonType.Mining || dungeonData.DungeonType == DungeonType.Boss || dungeonData.DungeonType == DungeonType.Hero || dungeonData.DungeonType == DungeonType.Arcade || dungeonData.DungeonType == DungeonType.Training)
                {
                    ShowSpeicalIndunComplete();
                }
            }
            else if (res.ResultType == StageResultType.Fail)
            {
                // ShowStageFail passes _DeckInfo to a dialog that reads deckInfo.IndunID, so this
                // path needs a non-null _DeckInfo.
                ShowStageFail();
            }
        }

        /// <summary>
        /// Unlike the other deck handlers, this one returns while _DeckInfo is null and matches on
        /// _DeckInfo.ID. Only the TimeOver and Ruby end types show the stage-clear dialog, and they
        /// show it with its buttons left as InitDeckInfo sets them.
        /// </summary>
        public void OnEvent_BattleDeck_RPG_FarmingComplete(params object[] args)
        {
            if (_DeckInfo == null)
                return;

            DeckInfo deckInfo = (DeckInfo)args[0];
            S2C_Deck_Indun_Farming_Complete res = (S2C_Deck_Indun_Farming_Complete)args[1];

            if (deckInfo.ID == _DeckInfo.ID)
            {
                if (res.FarmingEndType == FarmingEndType.TimeOver || res.FarmingEndType == FarmingEndType.Ruby)
                {
                    Data_StageInstanceDungeon dungeonData = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);

                    ShowStageClear();
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////

        private void ShowHeroTalk(S2C_Deck_Indun_Stage_Complete res)
        {
            // Picks one talk line by dungeon type, with no entry for Tutorial. Called from the
            // stage-clear handler only for Normal and Tutorial, so only the Normal branch can play
            // there.
            Data_StageInstanceDungeon dungeonData = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);

            if (dungeonData.DungeonType == DungeonType.Normal)
            {
                // For Normal dungeons the rescue reward chooses the line: NormalMan and
                // AdvancedWoman each have one, and any other rescue type plays no talk.
                if (res.RescueRewardType == S2C_Deck_Indun_Stage_Complete.RescueType.NormalMan)
                {
                    PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_Rescue_Man);
                }
                else if (res.RescueRewardType == S2C_Deck_Indun_Stage_Complete.RescueType.AdvancedWoman)
                {
                    PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_Rescue_RareWoman);
                }
            }
            else if(dungeonData.DungeonType == DungeonType.Arcade)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Arcade);
            }
            else if (dungeonData.DungeonType == DungeonType.Arena)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Arena);
            }
            else if (dungeonData.DungeonType == DungeonType.Boss)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Boss);
            }
            else if (dungeonData.DungeonType == DungeonType.Farming)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Explore);
            }
            else if (dungeonData.DungeonType == DungeonType.Hero)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Hero);
            }
            else if (dungeonData.DungeonType == DungeonType.Mining)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Mining);
            }
            else if (dungeonData.DungeonType == DungeonType.Training)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_IndunClear_Training);
            }
        }

        //////////////////////////////////////////////////////////////////////////

        public void OnEvent_Arena_Complete(params object[] args)
        {
            if (_DeckInfo == null)
                return;

            // args[0] is cast only after the _DeckInfo null check, so the event is dropped before
            // any deck has been set.
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];
            if (deckInfo.ID != _DeckID)
                return;

            // Re-fetches the deck by _DeckID so the arena result dialog gets the data now in
            // NetDataContainer instead of the object stored by InitDeckInfo.
            _DeckInfo = NetCommon.NetDataContainer.GetDeckInfo(_DeckID);

            S2C_Arena_Complete res = (S2C_Arena_Complete)args[1];
            // args[1] must be an S2C_Arena_Complete; its IsWin flag is passed on to the arena
            // result dialog's InitDeckInfo.
            ShowArenaComplete(res.IsWin);
        }
        //////////////////////////////////////////////////////////////////////////

        public void OnEvent_IU_DeckGoCamp(params object[] args)
        {
            // Here args[0] is cast before the null check, so a wrong type throws even while no
            // deck is set.
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];

            if (_DeckInfo == null)
                return;

            if (deckInfo.ID != _DeckID)
                return;

            // Re-fetches by _DeckID and clears talk, then UpdateState decides from that data
            // whether the camp dialog is added.
            _DeckInfo = NetCommon.NetDataContainer.GetDeckInfo(_DeckID);
            RemoveAllTalk();
            UpdateState();
        }

        //////////////////////////////////////////////////////////////////////////

        private void OnEvent_UI_DeckWorldMapSelected(params object[] args)
        {
            // Same steps as OnEvent_UI_DeckGoReady: re-fetch the deck, hide the current child
            // dialogs, clear talk and open the ready dialog for the dungeon type.
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];

            if (_DeckInfo == null)
                return;

            if (deckInfo.ID != _DeckID)
                return;

            _DeckInfo = NetCommon.NetDataContainer.GetDeckInfo(_DeckID);
            // HideChild has to run here because ShowIndunReady, unlike ShowPlayInfo, does not hide
            // the existing child dialogs itself.
            HideChild();
            RemoveAllTalk();
            ShowIndunReady();
        }

        private void OnEvent_UI_DeckGoReady(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];

            if (_DeckInfo == null)
                return;

            if (deckInfo.ID != _DeckID)
                return;

            _DeckInfo = NetCommon.NetDataContainer.GetDeckInfo(_DeckID);
            HideChild();
            RemoveAllTalk();
            ShowIndunReady();
        }

        private void OnEvent_UI_DeckExitIndun(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = (NetCommon.DeckInfo)args[0];

            if (_DeckInfo == null)
                return;

            if (deckInfo.ID != _DeckID)
                return;

            // Re-fetches the deck before UpdateState, so the play-info dialog chosen follows the
            // deck's IndunID as it stands after leaving the dungeon.
            _DeckInfo = NetCommon.NetDataContainer.GetDeckInfo(_DeckID);
            UpdateState();
        }

        private void OnEvent_UI_IndunClearHelp(params object[] args)
        {
            // This handler ignores args and does not filter by deck, so it clears talk on every
            // slot screen that is subscribed.
            RemoveAllTalk();
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)(int)args[0];
            int param = (int)args[1];
        }
        #endregion

        #region Panel Manage
        
        /// <summary>
        /// With no deck, ShowPlayInfo returns at once and only the camp dialog opens, with a null
        /// deck. With a deck, play info is always shown, and the camp dialog is added when the
        /// deck's RPG battle was created in camp mode.
        /// </summary>
        public void UpdateState()
        {
            if (_DeckInfo == null)
            {
                ShowPlayInfo();
                ShowCamp();
            }
            else
            {
                // The RPG_Player returned is used without a null check, so every deck reaching
                // this point needs a running RPG_Player.
                RPG_Player rpg = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
                if(rpg.BattleInfo.createInfo.isCampMode == true)
                {
                    ShowPlayInfo();
                    ShowCamp();
                }
                else
                {
                    ShowPlayInfo();
                }
            }
        }

        /// <summary>
        /// Hides all child dialogs first, then opens one play-info dialog chosen by dungeon type.
        /// Normal and every type without its own branch also open the hidden-tactic dialog;
        /// Tutorial, Farming and Arena do not.
        /// </summary>
        public void ShowPlayInfo()
        {
            if (_DeckInfo == null)
                return;

            HideChild();

            // Find is called with false and the result is checked for null. An IndunID missing
            // from the table leaves the screen with every child hidden and nothing new shown.
            Data_StageInstanceDungeon instanceInfo = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID, false);
            if (instanceInfo == null)
                return;

            if (instanceInfo.DungeonType == DungeonType.Normal)
            {
                ShowDlg<UIDialog_InGame_PlayInfo_Normal>("UIDialog_InGame_PlayInfo_Normal", true, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });

                ShowDlg<UIDialog_InGame_HiddenTactic>("UIDialog_InGame_HiddenTactic", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else if (instanceInfo.DungeonType == DungeonType.Tutorial)
            {
                ShowDlg<UIDialog_InGame_PlayInfo_Normal>("UIDialog_InGame_PlayInfo_Normal", true, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else if (instanceInfo.DungeonType == DungeonType.Farming)
            {
                ShowDlg<UIDialog_InGame_PlayInfo_Farming>("UIDialog_InGame_PlayInfo_Farming", true, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else if (instanceInfo.DungeonType == DungeonType.Arena)
            {
                ShowDlg<UIDialog_InGame_PlayInfo_Arena>("UIDialog_InGame_PlayInfo_Arena", true, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else
            {
                ShowDlg<UIDialog_InGame_PlayInfo_Special>("UIDialog_InGame_PlayInfo_Special", true, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });

                ShowDlg<UIDialog_InGame_HiddenTactic>("UIDialog_InGame_HiddenTactic", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
        }

        /// <summary>
        /// Does not hide existing children and uses the table row without a null check, so callers
        /// hide first and the deck's IndunID has to be found in the table.
        /// </summary>
        public void ShowIndunReady()
        {
            if (_DeckInfo == null)
                return;

            Data_StageInstanceDungeon instanceInfo = DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID);
            
            // Tutorial shares the Normal ready dialog. Every type other than Normal, Tutorial,
            // Arena and Farming gets the Special one.
            if (instanceInfo.DungeonType == DungeonType.Normal || instanceInfo.DungeonType == DungeonType.Tutorial)
            {
                ShowDlg<UIDialog_InGame_IndunReady_Normal>("UIDialog_InGame_IndunReady_Normal", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else if (instanceInfo.DungeonType == DungeonType.Arena)
            {
                ShowDlg<UIDialog_InGame_IndunReady_Arena>("UIDialog_InGame_IndunReady_Arena", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else if (instanceInfo.DungeonType == DungeonType.Farming)
            {
                ShowDlg<UIDialog_InGame_IndunReady_Farming>("UIDialog_InGame_IndunReady_Farming", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
            else
            {
                ShowDlg<UIDialog_InGame_IndunReady_Special>("UIDialog_InGame_IndunReady_Special", false, dlg =>
                {
                    dlg.SetDeckInfo(_DeckInfo);
                });
            }
        }
        /// <summary>
        /// Reached from the stage-clear handler for Mining, Boss, Hero, Arcade and Training. The
        /// field is assigned inside the callback, so it keeps its old value until ShowDlg invokes
        /// it.
        /// </summary>
        public void ShowSpeicalIndunComplete()
        {
            ShowDlg<UIDialog_InGame_StageSpecialComplete>("UIDialog_InGame_StageSpecialComplete", false, dlg =>
            {
                _SpecialStageComplete = dlg;
                _SpecialStageComplete.InitDeckInfo(_DeckInfo);
            });
        }

        public void ShowArenaComplete(bool isWin)
        {
            // Arena results are shown only from OnEvent_Arena_Complete, after _DeckInfo has been
            // re-fetched.
            ShowDlg<UIDialog_InGame_StageArenaComplete>("UIDialog_InGame_StageArenaComplete", true, dlg =>
            {
                _StageArenaComplete = dlg;
                _StageArenaComplete.InitDeckInfo(_DeckInfo, isWin);
            });
        }

        public void ShowStageClear()
        {
            ShowDlg<UIDialog_InGame_StageClear>("UIDialog_InGame_StageClear", true, dlg =>
            {
                _StageClear = dlg;
                _StageClear.InitDeckInfo(_DeckInfo);
            });
        }

        /// <summary>
        /// Uses the same dialog as ShowStageClear. SetVisibleButtons(false) runs after
        /// InitDeckInfo, so whatever InitDeckInfo does to the buttons, they end up hidden.
        /// </summary>
        public void ShowStageClearFarmingComplete()
        {
            ShowDlg<UIDialog_InGame_StageClear>("UIDialog_InGame_StageClear", true, dlg =>
            {
                _StageClear = dlg;
                _StageClear.InitDeckInfo(_DeckInfo);
                _StageClear.SetVisibleButtons(false);
            });
        }

        public void ShowStageFail()
        {
            ShowDlg<UIDialog_InGame_StageFail>("UIDialog_InGame_StageFail", true, dlg =>
            {
                _StageFail = dlg;
                // The fail dialog's SetDeckInfo dereferences the deck straight away, so _DeckInfo
                // must be non-null when this callback runs.
                _StageFail.SetDeckInfo(_DeckInfo);
            });
        }

        public void ShowIndunClear()
        {
            ShowDlg<UIDialog_InGame_IndunClear>("UIDialog_InGame_IndunClear", true, dlg =>
            {
                _IndunClear = dlg;
                _IndunClear.InitDeckInfo(_DeckInfo);
            });
        }

        /// <summary>
        /// UpdateState also calls this while _DeckInfo is null, so the camp dialog receives a null
        /// deck in that case.
        /// </summary>
        public void ShowCamp()
        {
            ShowDlg<UIDialog_InGame_PlayInfo_Camp>("UIDialog_InGame_PlayInfo_Camp", false, dlg =>
            {
                _CampMode = dlg;
                _CampMode.SetDeckInfo(_DeckInfo);
            });
        }

        #endregion
    }
}
