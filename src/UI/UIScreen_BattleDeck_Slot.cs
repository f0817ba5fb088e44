/*
 * Holds one deck's page, made of a UIScreen_BattleDeck_SlotInfo child and a
 * UIScreen_BattleDeck_SlotInGame child, both found and shown at awake. InitBattleDeckSlot stores
 * the deck id and DeckInfo and forwards both to the two children, so it must run after OnAwakeUI
 * has found them.
 */
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIScreen_BattleDeck_Slot : UIScreenBase
    {
        private UIScreen_BattleDeck_SlotInfo _SlotInfo;
        private UIScreen_BattleDeck_SlotInGame _InGameInfo;
        private int _DeckID;
        private DeckInfo _DeckInfo;

        #region Scene

        protected override void OnAwakeUI()
        {
            _SlotInfo = this.FindChild<UIScreen_BattleDeck_SlotInfo>();
            _InGameInfo = this.FindChild<UIScreen_BattleDeck_SlotInGame>();
            _SlotInfo.Show();
            _InGameInfo.Show();
        }


        protected override void OnShowUI()
        {
            if (_DeckInfo == null)
                return;

        }

        public void InitBattleDeckSlot(int DeckID, DeckInfo deckInfo)
        {
            _DeckID = DeckID;
            _DeckInfo = deckInfo;

            _SlotInfo.InitDeckInfo(_DeckID, deckInfo);
            _InGameInfo.InitDeckInfo(_DeckID, deckInfo);
        }
        #endregion
        #region Content

        protected override void OnAddContentsUpdater()
        {
        }

        /// <summary>
        /// Removes any content registrations keyed by this gameObject.
        /// </summary>
        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        #endregion
    }
}
