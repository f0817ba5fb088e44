/*
 * Lets the player unlock the deck slot chosen by the caller. The unlock is either free once the
 * summoner level is high enough, or paid at a direct price in coin or ruby. InitDeckInfo stores
 * the deck id and calls UpdateUI. UpdateUI picks that id's Data_DeckUnlock row, shows the matching
 * button group, fills in the labels and dims the buttons using the two Can checks. The button
 * handlers check again before raising a UIEvent with the deck id. A guide event can also trigger
 * the free unlock.
 */
namespace UI
{
    using ExcelData;
    using InGame;
    using NetCommon;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_BattleDeckUnlock")]
    public class UIDialog_BattleDeck_BattleDeckUnlock : UIDialogBase
    {
        [SerializeField]
        private UIButton _Button_FreeUnlock;

        [SerializeField]
        private UIButton[] _Button_DirectUnlock;

        [SerializeField]
        private UILabel _Label_FreeUnlock;

        [SerializeField]
        private UILabel[] _Label_DirectUnlock;

        [SerializeField]
        private GameObject _Group_12;

        [SerializeField]
        private GameObject _Group_3;

        private int _DeckID;

        private Data_DeckUnlock _DataUnlock;

        public void InitDeckInfo(int DeckID)
        {
            this._DeckID = DeckID;
            this.UpdateUI();
        }

        public override void UpdateUI()
        {
            // Both groups are hidden first, so ids 0 to 2 show exactly one group. Any other id
            // shows none and keeps the unlock row loaded earlier.
            this._Group_12.SetActive(false);
            this._Group_3.SetActive(false);
            // Ids 0 and 1 use group 12 and fill the free-unlock label with the required summoner
            // level. Id 2 uses group 3 and sets no free-unlock text.
            if (this._DeckID == 0)
            {
                this._Group_12.SetActive(true);
                this._DataUnlock = DataManager.Data_DeckUnlock.Find(0);
                string format = DataManager.GetString("IDS_TEAMUNLOCK_btn_3");
                this._Label_FreeUnlock.text = string.Format(format, this._DataUnlock.LimitSummonerLv);
            }
            else if (this._DeckID == 1)
            {
                this._Group_12.SetActive(true);
                this._DataUnlock = DataManager.Data_DeckUnlock.Find(1);
                string format2 = DataManager.GetString("IDS_TEAMUNLOCK_btn_3");
                this._Label_FreeUnlock.text = string.Format(format2, this._DataUnlock.LimitSummonerLv);
            }
            else if (this._DeckID == 2)
            {
                this._Group_3.SetActive(true);
                this._DataUnlock = DataManager.Data_DeckUnlock.Find(2);
            }
            // Every direct-unlock label shows the same price from the selected row.
            foreach (UILabel label in this._Label_DirectUnlock)
            {
                label.text = this._DataUnlock.DirectUnlockPrice.ToString();
            }
            foreach (UIButton button in this._Button_DirectUnlock)
            {
                Utililty.SetButtonDimmed(this.CanRubyUnlock(), button);
            }
            Utililty.SetButtonDimmed(this.CanFreeUnlock(), this._Button_FreeUnlock);
        }

        /// <summary>
        /// Starts from true and clears it only when the price currency is Coin or Ruby and the
        /// balance is below the price. For example, a ruby price of 50 with 30 ruby gives false.
        /// Any other price type gives true.
        /// </summary>
        private bool CanRubyUnlock()
        {
            int coin = NetDataContainer.UserInfo.Coin;
            int ruby = NetDataContainer.UserInfo.Ruby;
            bool flag = true;
            if (flag)
            {
                if (this._DataUnlock.DirectUnlockPriceType == PriceType.Coin && coin < this._DataUnlock.DirectUnlockPrice)
                {
                    flag = false;
                }
                if (this._DataUnlock.DirectUnlockPriceType == PriceType.Ruby && ruby < this._DataUnlock.DirectUnlockPrice)
                {
                    flag = false;
                }
            }
            return flag;
        }

        private bool CanFreeUnlock()
        {
            // The summoner level is worked out from total exp. Free unlock needs it to be at least
            // the row's LimitSummonerLv.
            int summonerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
            if (summonerLv < this._DataUnlock.LimitSummonerLv)
            {
                return false;
            }
            return true;
        }

        public void OnButton_FreeUnlock()
        {
            int summonerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
            // Does the same level check as CanFreeUnlock. When the level is too low, it shows a
            // talk bubble above the free button with the required level filled into its text, and
            // no event is raised.
            if (summonerLv < this._DataUnlock.LimitSummonerLv)
            {
                UITalkInfoList.TalkInfo ui_Need_SummonerLv = Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_SummonerLv;
                string s = DataManager.GetString(ui_Need_SummonerLv.stringTableID[0]);
                this.PlayTalkWithMessage(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_SummonerLv, string.Format(s, this._DataUnlock.LimitSummonerLv), this._Button_FreeUnlock.transform);
                return;
            }
            UIEventCallback.EventCall(UIEvent.DeckUnlockFree, new object[]
            {
                this._DeckID
            });
        }

        public void OnButton_DirectUnlock()
        {
            if (!this.CanRubyUnlock())
            {
                // The "need ruby" bubble anchors to the first direct button while group 12 is
                // active, and to the second one otherwise. The array order must therefore follow
                // the two groups.
                this.PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, (!this._Group_12.activeInHierarchy) ? this._Button_DirectUnlock[1].transform : this._Button_DirectUnlock[0].transform);
                return;
            }
            UIEventCallback.EventCall(UIEvent.DeckUnlock, new object[]
            {
                this._DeckID
            });
        }

        protected override void OnAddContentsUpdater()
        {
            // Registers the guide listener under this dialog's gameObject. The matching Remove
            // uses the same key.
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, base.gameObject, new UIContentsUpdater.CallbackFunction(this.OnEvent_Guide_UIEvent));
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(base.gameObject);
        }

        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            // The first argument is an int cast to the guide enum. Only the 4006 free-unlock event
            // is handled, and it takes the same path as a real button press.
            Contents_Guide.GuideUIEvent guideUIEvent = (Contents_Guide.GuideUIEvent)((int)args[0]);
            if (guideUIEvent == Contents_Guide.GuideUIEvent.UIEvent_4006_OnButton_UnlockFree)
            {
                this.OnButton_FreeUnlock();
            }
        }
    }
}
