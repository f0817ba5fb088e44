/*
 * Row widget in the hero switch popup for one candidate hero. The row is in one of three states
 * derived from the hero's data: Normal shows stats and an upgrade alarm, Regen shows a revive
 * timer and ruby price, and Reincarnation shows its timer and price. Setup takes two calls:
 * InitDeckInfo for the parent and deck, then InitHeroInfo, which draws the slot, computes stats
 * and picks the state. Unity's per-frame Update refreshes countdowns and prices in the timed
 * states, and hero events re-derive the state. Buttons forward choices to the parent dialog or
 * raise UI events.
 */
using UnityEngine;

using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_HeroSwitch_ChangeSlotInfo : UIWidgetBase
    {
        #region State 기준임
        /// <summary>
        /// Ordinals index _StateGroupList, so the serialized groups must be ordered Normal, Regen,
        /// Reincarnation; only the matching group is enabled.
        /// </summary>
        public enum State
        {
            Normal,
            Regen,
            Reincarnation
        }
        #endregion

        [SerializeField]
        private GameObject[] _StateGroupList;
        private State _CurState;

        [SerializeField]
        private GameObject _Group_StatInfo;

        [SerializeField]
        private UIWidget_Slot_Hero _SlotInfo;

        [SerializeField]
        private UIButton _RegenState_Button_DirectRegen;
        [SerializeField]
        private UILabel _RegenState_Label_DirectRegenPrice;
        [SerializeField]
        private UILabel _RegenState_Label_RegenTimer;

        [SerializeField]
        private UIButton _ReinState_Button_DirectRein;
        [SerializeField]
        private UILabel _ReinState_Label_DirectReinPrice;
        [SerializeField]
        private UILabel _ReinState_Label_ReinTimer;

        private DeckInfo _DeckInfo;
        private HeroInfo _HeroInfo;

        private UIPopupDialog_HeroSwitch _ParentDialog;

        private int _Stat_HPMax;
        private int _Stat_HPRegen;

        /// <summary>
        /// Gives -1 while no hero is bound.
        /// </summary>
        public int HeroID
        {
            get
            {
                if (_HeroInfo == null)
                    return -1;
                return _HeroInfo.ID;
            }
        }


        protected override void OnStartUI()
        {

        }

        #region ContentsUpdater

        protected override void OnAddContentsUpdater()
        {
            // The rebirth handlers re-derive the state for whatever hero this row holds. The
            // reincarnation handlers first compare the hero in args[0] with this row's hero and
            // ignore any other.
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_RebirthByRuby, gameObject, OnEvent_BattleDeck_Hero_RebirthByRuby);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_RebirthByTime, gameObject, OnEvent_BattleDeck_Hero_RebirthByTime);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationByTime, gameObject, OnEvent_BattleDeck_Hero_ReincarnationByTime);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationByRuby, gameObject, OnEvent_BattleDeck_Hero_ReincarnationByRuby);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByTime, gameObject, OnEvent_BattleDeck_Hero_ReincarnationCompelteByTime);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByRuby, gameObject, OnEvent_BattleDeck_Hero_ReincarnationCompelteByRuby);
            UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        /// <summary>
        /// An item change redraws the current state, which reads ruby and prices again.
        /// </summary>
        public void OnEvent_Alarm_ItemChanged(params object[] args)
        {
            UpdateUI();
        }

        public void OnEvent_BattleDeck_Hero_RebirthByRuby(params object[] args)
        {
            SetState();
        }

        public void OnEvent_BattleDeck_Hero_RebirthByTime(params object[] args)
        {
            SetState();
        }

        public void OnEvent_BattleDeck_Hero_ReincarnationByTime(params object[] args)
        {
            var _heroInfo = (HeroInfo)args[0];
            if (this._HeroInfo.ID != _heroInfo.ID) { return; }

            SetState();
        }

        public void OnEvent_BattleDeck_Hero_ReincarnationByRuby(params object[] args)
        {
            var _heroInfo = (HeroInfo)args[0];
            if (this._HeroInfo.ID != _heroInfo.ID) { return; }

            SetState();
        }

        public void OnEvent_BattleDeck_Hero_ReincarnationCompelteByTime(params object[] args)
        {
            var _heroInfo = (HeroInfo)args[0];
            if (this._HeroInfo.ID != _heroInfo.ID) { return; }

            SetState();
        }

        public void OnEvent_BattleDeck_Hero_ReincarnationCompelteByRuby(params object[] args)
        {
            var _heroInfo = (HeroInfo)args[0];
            if (this._HeroInfo.ID != _heroInfo.ID) { return; }

            SetState();
        }
        #endregion

        /// <summary>
        /// Redraws whenever the widget is shown again.
        /// </summary>
        protected override void OnShowUI()
        {
            UpdateUI();
        }

        public void InitDeckInfo(UIPopupDialog_HeroSwitch parent, DeckInfo deckInfo)
        {
            _ParentDialog = parent;
            _DeckInfo = deckInfo;
        }

        /// <summary>
        /// InitDeckInfo must run first so the buttons can reach the parent. This ends by choosing
        /// the state, which also runs UpdateUI.
        /// </summary>
        public void InitHeroInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;

            _SlotInfo.Init(heroInfo);

            // Max HP and HP regen are computed from the hero's stats together with the item list.
            var stat = HeroStat.GetHeroStat(_HeroInfo, NetDataContainer.Item_InfoList, true);

            _Stat_HPMax = Stat.CalcMaxHP(stat);
            _Stat_HPRegen = Stat.CalcHPRegen(stat);

            SetState();
        }

        public override void UpdateUI()
        {

            if (_CurState == State.Normal)
            {
                OnUpdateState_Normal();
            }
            else if (_CurState == State.Regen)
            {
                OnUpdateState_Regen();
            }
            else if (_CurState == State.Reincarnation)
            {
                OnUpdateState_Reincarnation();
            }
        }

        /// <summary>
        /// Only the timed states need work each frame; every frame recomputes the remaining seconds
        /// and the price.
        /// </summary>
        private void Update()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            if (_CurState == State.Regen)
            {
                UpdateRegenProgress();
                UpdateRegenPrice();
            }
            else if (_CurState == State.Reincarnation)
            {
                UpdateReinProgress();
                UpdateReincarnationPrice();
            }
            else if (_CurState == State.Normal)
            {

            }
        }

        private void SetState()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // Regen takes priority: a dead hero, or one with a rebirth timer, is Regen even if a
            // reincarnation timer is also set. Only with neither condition is the hero Normal.
            if (_HeroInfo.HP <= 0 || _HeroInfo.RebirthTimeSec > 0)
            {
                SetState(State.Regen);
            }
            else if (_HeroInfo.ReincarnationExpireTimeSec > 0)
            {
                SetState(State.Reincarnation);
            }
            else
            {
                SetState(State.Normal);
            }
        }

        protected void SetState(State state)
        {
            _CurState = state;

            // Enables the group whose index equals the state ordinal, disables the rest, then
            // redraws.
            for (int i = 0; i < _StateGroupList.Length; ++i)
            {
                _StateGroupList[i].SetActive(i == (int)_CurState); 
            }

            UpdateUI();
        }

        private void OnUpdateState_Normal()
        {
            _Group_StatInfo.SetActive(true);

            _SlotInfo.Show();
            UpdateEnchantAlarm();
        }

        private void UpdateEnchantAlarm()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // 강화 알람
            _SlotInfo.SetAlarm(HeroAlarmDictionary.HaveUpgrade(_HeroInfo.ID));
        }

        private void OnUpdateState_Regen()
        {
            _Group_StatInfo.SetActive(false);

            _SlotInfo.Show();

            int curRuby = NetDataContainer.UserInfo.Ruby;
            // On entering Regen, the price comes from the config table's direct-regen entry. While
            // the state lasts, Update overwrites the label and button each frame with
            // PriceChecker's per-hero price.
            int directRegenPrice = int.Parse(DataManager.Data_Config_Price.Find(PriceConfig.Character_DirectRegen).Price);
            
            _RegenState_Label_DirectRegenPrice.text = directRegenPrice.ToString("n0");

            // The button is enabled only when ruby covers the price: 300 ruby against a price of
            // 500 disables it, and an equal amount enables it.
            Utililty.SetButtonEnable(curRuby >= directRegenPrice, _RegenState_Button_DirectRegen);
        }

        private void OnUpdateState_Reincarnation()
        {
            _Group_StatInfo.SetActive(false);

            UpdateReincarnationPrice();
        }

        private void UpdateRegenPrice()
        {
            int directRegenPrice = PriceChecker.GetRegenPrice(_HeroInfo);

            int curRuby = NetDataContainer.UserInfo.Ruby;

            // The "n0" format gives group separators and no decimals, so 1500 shows as 1,500 under
            // an English culture.
            _RegenState_Label_DirectRegenPrice.text = directRegenPrice.ToString("n0");

            Utililty.SetButtonEnable(curRuby >= directRegenPrice, _RegenState_Button_DirectRegen);
        }

        private void UpdateRegenProgress()
        {
            // Remaining seconds until rebirth: the stored Unix-second deadline minus the current
            // UTC time converted with the game's GMT offset. A remainder of 3725 seconds shows as
            // 01:02:05. Once it reaches zero, the label keeps its last value.
            long diffSec = _HeroInfo.RebirthTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);
            if (diffSec <= 0)
            {
                return;
            }

            _RegenState_Label_RegenTimer.text = System.TimeSpan.FromSeconds(diffSec).ToString();
        }

        private void UpdateReinProgress()
        {
            // The same countdown, measured against the reincarnation deadline.
            long diffSec = _HeroInfo.ReincarnationExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);
            if (diffSec <= 0)
            {
                return;
            }

            _ReinState_Label_ReinTimer.text = System.TimeSpan.FromSeconds(diffSec).ToString();
        }

        private void UpdateReincarnationPrice()
        {
            int curRuby = NetDataContainer.UserInfo.Ruby;

            // Only the label is refreshed; the reincarnation button is not enabled or disabled by
            // ruby, and the ruby check happens on press instead.
            int directReincarnationPrice = PriceChecker.GetReincarnationPrice(_HeroInfo);

            _ReinState_Label_DirectReinPrice.text = directReincarnationPrice.ToString("n0");
        }

        #region OnButton

        public void OnButton_Select()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // Selection goes through the parent, which raises the switch event and closes the
            // popup.
            _ParentDialog.OnChangeHeroSelected(_HeroInfo.ID);
        }

        public void OnButton_DirectRegen()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // Raises the direct-regen UI event with the deck and hero ID. This row does not change
            // state here; it waits for a rebirth event.
            UIEventCallback.EventCall(UIEvent.HeroDirectRegen, _DeckInfo, _HeroInfo.ID);
        }

        public void OnButton_Delete()
        {
            // Passes 0 in place of a hero ID, so the parent raises HeroSwitch for this slot with
            // hero ID 0.
            _ParentDialog.OnChangeHeroSelected(0);
        }

        public void OnButton_DirectReincarnation()
        {
            // When the price exceeds the user's ruby, a need-ruby talk bubble appears at the
            // button and no event is raised; an equal amount is enough.
            if (PriceChecker.GetReincarnationPrice(_HeroInfo) > NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(InGame.GameConstData.Instance.UITalkInfoList.UI_Need_Ruby, _ReinState_Button_DirectRein.transform);
                return;
            }

            UIEventCallback.EventCall(UIEvent.HeroReincarnationCompleteByRuby, _HeroInfo);
        }
        #endregion
    }
}
