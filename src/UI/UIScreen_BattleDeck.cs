/*
 * Drives the battle-deck screen: a row of deck tab buttons and one UIScreen_BattleDeck_Slot child
 * per deck, with _SlotList and _ButtonDeck both indexed by deck id. Pressing a tab only raises a
 * DeckSelect event. The resulting Deck_Selected content event shows that deck's slot, refreshes
 * button icons and pressed and enabled states, and loads the summoner dialog. Other content events
 * rebuild a slot or change one button's lock/play icon and its indun-complete flag. Button state
 * is derived from NetDataContainer.GetDeckInfo, where a null deck is drawn as locked.
 */
using ExcelData;
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIScreen_BattleDeck : UIScreenBase
    {
        /// <summary>
        /// Deck tab buttons, indexed by deck id. Event handlers index this array with DeckInfo.ID,
        /// so ids must stay within its length.
        /// </summary>
        [SerializeField]
        UIWidget_BattleDeck_TabButton[] _ButtonDeck = null;
        /// <summary>
        /// Shown only when at least three decks exist.
        /// </summary>
        [SerializeField]
        GameObject _DeckBuff_Slot3 = null;

        /// <summary>
        /// Slot pages found among the children at awake; every handler indexes them by deck id, so
        /// child order has to match deck ids.
        /// </summary>
        private List<UIScreen_BattleDeck_Slot> _SlotList;

        /// <summary>
        /// Set when the summoner dialog finishes loading in OnEvent_BattleDeck_Selected, and null
        /// until then.
        /// </summary>
        public UIDialog_BattleDeck_Summoner _Dlg_Summoner = null;

        #region SceneBase

        /// <summary>
        /// Every slot and button starts shown, unpressed and without the indun-complete flag; a
        /// deck is picked later through Deck_Selected.
        /// </summary>
        protected override void OnAwakeUI()
        {
            _SlotList = this.FindChildList<UIScreen_BattleDeck_Slot>();
            for (int i = 0; i < _SlotList.Count; i++)
            {
                _SlotList[i].Show();
            }

            for (int i = 0; i < _ButtonDeck.Length; i++)
            {
                _ButtonDeck[i].SetSelected(false, false);
                _ButtonDeck[i].SetIndunComplete(false);
            }
        }

        /// <summary>
        /// Returns the index of the first pressed button, or -1 when none is pressed.
        /// </summary>
        public int GetSelectedDeckID()
        {
            for (int i = 0; i < _ButtonDeck.Length; i++)
            {
                if (_ButtonDeck[i].IsSelected())
                    return i;
            }

            return -1;
        }

        protected override void OnShowUI()
        {
            // Nothing is updated until the InitializeLoading packet has been stored in
            // NetDataContainer.
            var init = NetDataContainer.GetData<S2C_InitializeLoading>(PacketType.InitializeLoading);
            if (init == null)
                return;

            _DeckBuff_Slot3.SetActive(NetDataContainer.Deck_InfoList.DeckInfoList.Count >= 3);
        }

        #endregion
        #region Content

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Set, gameObject, OnEvent_BattleDeck_Set);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Selected, gameObject, OnEvent_BattleDeck_Selected);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Unlocked, gameObject, OnEvent_BattleDeck_Unlocked);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_IndunChange, gameObject, OnEvent_BattleDeck_RPG_IndunChange);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClear, gameObject, OnEvent_BattleDeck_RPG_StageClear);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_FarmingComplete, gameObject, OnEvent_BattleDeck_RPG_FarmingComplete);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_FarmingCompletByTime, gameObject, OnEvent_BattleDeck_Deck_FarmingCompletByTime);

            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoCamp, gameObject, OnEvent_BattleDeck_RPG_GoCamp);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckExitIndun, gameObject, OnEvent_BattleDeck_RPG_ExitIndun);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.UI_DeckGoReady, gameObject, OnEvent_BattleDeck_RPG_GoReady);

            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_StartGuide, gameObject, OnEvent_Guide_StartGuide);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        /// <summary>
        /// args carry the deck id and its new DeckInfo. The slot is rebuilt, then its icon and the
        /// enabled/lock state of all buttons are refreshed.
        /// </summary>
        public void OnEvent_BattleDeck_Set(params object[] args)
        {
            int deckID = (int)args[0];
            DeckInfo info = (DeckInfo)args[1];
            _SlotList[deckID].InitBattleDeckSlot(deckID, info);
            UpdateButtonIconState(deckID, info);
            UpdateButtonSelectState(deckID);
        }

        /// <summary>
        /// Deck info is read from the container rather than from args, and it is also stored in
        /// UIPopupDialog_ItemInfo.SelectedDeckInfo. The summoner dialog is loaded through LoadDlg,
        /// whose callback keeps the reference, shows the dialog, then initializes it with this
        /// deck.
        /// </summary>
        public void OnEvent_BattleDeck_Selected(params object[] args)
        {
            int deckID = (int)args[0];
            DeckInfo info = NetDataContainer.GetDeckInfo(deckID);
            UIPopupDialog_ItemInfo.SelectedDeckInfo = info;
            ShowBattleDeck(deckID);
            UpdateButtonIconState(deckID, info);
            UpdateButtonPressState(deckID);
            UpdateButtonSelectState(deckID);
            this.LoadDlg<UIDialog_BattleDeck_Summoner>("UIDialog_BattleDeck_Summoner",
                (dlg) =>
                {
                    _Dlg_Summoner = dlg;
                    _Dlg_Summoner.Show();
                    _Dlg_Summoner.InitInfo(info);
                });
        }

        /// <summary>
        /// Same refresh as Deck_Set plus the press state, and it re-checks the three-deck buff slot
        /// because the deck count may have changed.
        /// </summary>
        public void OnEvent_BattleDeck_Unlocked(params object[] args)
        {
            int deckID = (int)args[0];
            DeckInfo info = NetDataContainer.GetDeckInfo(deckID);
            _SlotList[deckID].InitBattleDeckSlot(deckID, info);
            UpdateButtonIconState(deckID, info);
            UpdateButtonPressState(deckID);
            UpdateButtonSelectState(deckID);

            _DeckBuff_Slot3.SetActive(NetDataContainer.Deck_InfoList.DeckInfoList.Count >= 3);
        }


        /// <summary>
        /// Indun events carry a DeckInfo whose ID picks the button; these first two only redraw its
        /// icon.
        /// </summary>
        public void OnEvent_BattleDeck_RPG_IndunChange(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
        }
        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
        }
        /// <summary>
        /// Stage clear and both farming completions set the indun-complete flag; the camp, exit and
        /// ready handlers below clear it.
        /// </summary>
        public void OnEvent_BattleDeck_RPG_StageClear(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(true);
        }
        public void OnEvent_BattleDeck_RPG_FarmingComplete(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(true);
        }
        public void OnEvent_BattleDeck_Deck_FarmingCompletByTime(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(true);
        }
        public void OnEvent_BattleDeck_RPG_GoCamp(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(false);
        }
        public void OnEvent_BattleDeck_RPG_ExitIndun(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(false);
        }
        public void OnEvent_BattleDeck_RPG_GoReady(params object[] args)
        {
            DeckInfo info = (DeckInfo)args[0];
            UpdateButtonIconState(info.ID, info);
            _ButtonDeck[info.ID].SetIndunComplete(false);
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            var step = (Contents_Tutorial.TutorialStep)(int)args[0];
            int param1 = (int)args[1];
        }

        /// <summary>
        /// Only guide id 4006 is handled here. It raises the alarm on the second button, which
        /// OnButtonSlot2 clears before raising Guide_StartGuide with the same id.
        /// </summary>
        private void OnEvent_Guide_StartGuide(params object[] args)
        {
            Data_QuestGuide data = (Data_QuestGuide)args[0];
            switch (data.Id)
            {
                case 4006:
                    _ButtonDeck[1].SetGuideAlarm(true);
                    break;
            }
        }

        /// <summary>
        /// Hides every slot child, then shows the chosen one. The Count check only avoids indexing
        /// an empty list, so deckID must still be below Count.
        /// </summary>
        protected void ShowBattleDeck(int deckID)
        {
            DeckInfo info = NetDataContainer.GetDeckInfo(deckID);
            this.HideChild<UIScreen_BattleDeck_Slot>();
            if (_SlotList.Count > 0)
                _SlotList[deckID].Show();
        }

        #endregion
        #region Button

        /// <summary>
        /// Walks decks 0 to 2. Each button is enabled unless an earlier deck was missing, so the
        /// first missing deck stays enabled but locked and every deck after it is disabled.
        /// Example: if decks 0 and 1 exist and 2 does not, all three buttons are enabled and button
        /// 2 is locked; if deck 1 is missing, button 1 is enabled and locked while button 2 is
        /// disabled.
        /// </summary>
        public void UpdateButtonSelectState(int curDeck)
        {
            bool start = false;
            for (int i = 0; i < 3; i++)
            {
                DeckInfo info = NetDataContainer.GetDeckInfo(i);
                _ButtonDeck[i].SetEnableButton(!start);

                if (info == null)
                {
                    _ButtonDeck[i].SetLockState();
                }
                else
                {
                    _ButtonDeck[i].SetPlayState(info.IndunID);
                }

                // start flips to true on the first null deck and stays true for the remaining
                // iterations.
                if (!start)
                    start = (info == null);
            }
        }
 
        /// <summary>
        /// A press fires only for an unpressed button, so tapping the current deck raises nothing.
        /// The pressed state is set right away, without waiting for Deck_Selected.
        /// </summary>
        public void OnButtonSlot1()
        {
            if (GetButtonPressState(0) == false)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelect, 0);
                UpdateButtonPressState(0);
            }
        }

        public void OnButtonSlot2()
        {
            if (GetButtonPressState(1) == false)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelect, 1);
                UpdateButtonPressState(1);

                // If the guide alarm set by OnEvent_Guide_StartGuide is showing, it is cleared and
                // the guide event is raised with 4006.
                if (_ButtonDeck[1].IsGuideAlarm())
                {
                    _ButtonDeck[1].SetGuideAlarm(false);
                    UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4006);
                }
            }
        }

        public void OnButtonSlot3()
        {
            if (GetButtonPressState(2) == false)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelect, 2);
                UpdateButtonPressState(2);
            }
        }

        public void OnButtonSlot4()
        {
            if (GetButtonPressState(3) == false)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelect, 3);
                UpdateButtonPressState(3);
            }
        }

        /// <summary>
        /// Marks only selectID as pressed; the second argument passes whether that deck is missing.
        /// </summary>
        private void UpdateButtonPressState(int selectID)
        {
            for (int i = 0; i < _ButtonDeck.Length; ++i)
            {
                var deck = NetDataContainer.GetDeckInfo(i);

                _ButtonDeck[i].SetSelected(selectID == i, null == deck);
            }
        }

        /// <summary>
        /// Returns the state of the matching index; an id outside the array reports false.
        /// </summary>
        private bool GetButtonPressState(int selectID)
        {
            for (int i = 0; i < _ButtonDeck.Length; ++i)
            {
                if (selectID == i)
                    return _ButtonDeck[i].IsSelected();
            }
            return false;
        }
        /// <summary>
        /// A null info draws the lock state; otherwise the play state follows the deck's IndunID.
        /// </summary>
        private void UpdateButtonIconState(int deckId, DeckInfo info)
        {
            if (info == null)
            {
                _ButtonDeck[deckId].SetLockState();
                return;
            }

            _ButtonDeck[deckId].SetPlayState(info.IndunID);
        }
        #endregion
    }
}
