/*
 * Shows the tactic assigned to one battle-deck slot: its name, its description and a research
 * (level-up) panel, plus a row of tab buttons for switching slots. InitDeckInfo stores the shared
 * tactic list and the slot index. UpdateUI then resolves the tactic with its skill, level and
 * price data before redrawing the tabs and the info group. The research panel shows one of three
 * states: the price with the start button, a ready-to-complete button, or a running countdown
 * driven by a one-second repeating invoke that calls UpdateUI once time runs out. The
 * content-event handlers call UpdateUI or InitDeckInfo, so the view is rebuilt from
 * NetDataContainer data whenever tactics, items or money change.
 */
using UnityEngine;
using NetCommon;
using ExcelData;
using System;
using System.Collections.Generic;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_TacticList")]
    public class UIDialog_BattleDeck_TacticList : UIDialogBase
    {
        /// <summary>
        /// One tab per slot. UpdateSelectTab walks this array by index and reads SlotList at the
        /// same index, so SlotList must hold at least as many entries as there are tabs.
        /// </summary>
        [SerializeField]
        UIWidget_BattleDeck_TabButton_TacticListInfo[] _Widget_TabButtonList = null;
        /// <summary>
        /// Hidden whenever no tactic is resolved for the selected slot.
        /// </summary>
        [SerializeField]
        GameObject _Group_TacticInfo = null;

        [SerializeField]
        UILabel _Label_Name = null;
        [SerializeField]
        UILabel _Label_Desc = null;

        /// <summary>
        /// Research widgets: the price label and Research button show when idle, the Complete
        /// button and its effect when the timer has run out, and the progress and time labels while
        /// the timer runs.
        /// </summary>
        [SerializeField]
        UIProgressBar _Progress_Research = null;
        [SerializeField]
        UILabel _Label_ResearchTime = null;
        [SerializeField]
        UIButton _Button_Research = null;
        [SerializeField]
        UIButton _Button_ResearchComplete = null;
        [SerializeField]
        GameObject _Effect_ResearchComplete = null;
        [SerializeField]
        UILabel _Label_ResearchPrice = null;

        [SerializeField]
        UIProgressBar _Progress_TacticEnchant = null;
        [SerializeField]
        UILabel _Label_CharacterEnchant = null;
        [SerializeField]
        UIButton _Button_FragmentItemInfo = null;
        [SerializeField]
        UIButton _Button_Enchant = null;
        [SerializeField]
        GameObject _Effect_Enchant = null;

        /// <summary>
        /// Shared tactic list from NetDataContainer; SlotList maps a slot index to the tactic id
        /// that Find looks up.
        /// </summary>
        Tactic_InfoList _TacticInfoList = null;
        /// <summary>
        /// Resolved in UpdateUI from the selected slot; null means the slot has no tactic, and
        /// every button handler returns early on it.
        /// </summary>
        TacticInfo _TacticSelected = null;
        /// <summary>
        /// Index into both SlotList and _Widget_TabButtonList.
        /// </summary>
        int _SelectedSlot = 0;

        /// <summary>
        /// Cached per selection in UpdateUI. _Data supplies Lv, PriceTable and ResearchTime, and
        /// _PriceData supplies the Price array indexed by level minus one.
        /// </summary>
        Data_SkillTactic _DataSkill = null;
        Data_LvStatTacticSkill _Data = null;
        Data_LvUpPrice _PriceData = null;

        /// <summary>
        /// Must be called before UpdateUI, which dereferences _TacticInfoList; re-reading the
        /// container also picks up a replaced list.
        /// </summary>
        public void InitDeckInfo(int slot)
        {
            _TacticInfoList = NetDataContainer.Tactic_InfoList;
            _SelectedSlot = slot;
            UpdateUI();
        }
        public override void UpdateUI()
        {
            // The selection is resolved from the slot on every call, so OnSelectTab's direct
            // assignment is replaced by this lookup. When Find yields null, the three data fields
            // keep their previous values, but UpdateSelectInfo and UpdateReserch return before
            // reading them.
            _TacticSelected = _TacticInfoList.Find(_TacticInfoList.SlotList[_SelectedSlot]);
            if (_TacticSelected != null)
            {
                _DataSkill = DataManager.GetSkill<Data_SkillTactic>(_TacticSelected.ID);
                _Data = LvStatCalculator.Data_LvStatTacticSkill(_TacticSelected.ID, _TacticSelected.LV);
                _PriceData = DataManager.Data_LvUpPrice.Find(_Data.PriceTable);
            }
            // Tabs are redrawn before the info panel, and both read the freshly resolved
            // _TacticSelected.
            UpdateSelectTab();
            UpdateSelectInfo();
        }
        void UpdateSelectInfo()
        {
            _Group_TacticInfo.SetActive(null != _TacticSelected);
            if (_TacticSelected == null)
                return;

            _Label_Name.text = DataManager.GetString(_DataSkill.Name);
            _Label_Desc.text = DataManager.GetString(_DataSkill.Desc);

            UpdateReserch();
        }
        void UpdateReserch()
        {
            // Cancelling first keeps a single countdown alive, since UpdateUI runs on many events
            // and each running-research pass starts a new InvokeRepeating.
            CancelInvoke("ReserchTimerInvoke");
            if (_TacticSelected == null)
                return;

            // A positive completion time means research has been started; zero or below means
            // idle, which is shown at full progress with the next price.
            bool bLevelUp = _TacticSelected.LevelUpCompleteTimeSec > 0;
            if (bLevelUp == false)
            {
                _Progress_Research.value = 1.0f;
                _Label_ResearchTime.text = string.Empty;
                // The price is looked up by current level minus one; for example, a level 1 tactic
                // shows Price[0].
                _Label_ResearchPrice.text = _PriceData.Price[_Data.Lv - 1].ToString();

                _Button_Research.gameObject.SetActive(true);
                // The button stays visible but is enabled only when TacticAlarmDictionary allows a
                // level-up.
                Utililty.SetButtonEnable(TacticAlarmDictionary.CanLevelUp(_TacticSelected.ID), _Button_Research);

                _Button_ResearchComplete.gameObject.SetActive(false);
                _Effect_ResearchComplete.SetActive(false);
            }

            else
            {
                // Seconds left until completion, measured against current UTC converted with
                // DataManager.GMT; a negative value means the research has finished and waits to
                // be claimed.
                long timeGab = _TacticSelected.LevelUpCompleteTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);

                if (timeGab < 0)
                {
                    // Finished: enable the Complete button with its effect, hide Research, and
                    // clear the price and timer labels.
                    _Button_ResearchComplete.gameObject.SetActive(true);
                    _Effect_ResearchComplete.SetActive(true);
                    Utililty.SetButtonEnable(true, _Button_ResearchComplete);
                    _Button_Research.gameObject.SetActive(false);
                    _Label_ResearchPrice.text = string.Empty;
                    _Progress_Research.value = 1.0f;
                    _Label_ResearchTime.text = string.Empty;
                    return;
                }
                else
                {
                    // Still running: Complete shows but stays disabled, and the timer fills
                    // progress and time each second, with its first tick firing immediately
                    // because the delay is zero.
                    _Button_Research.gameObject.SetActive(false);
                    _Effect_ResearchComplete.SetActive(false);
                    _Button_ResearchComplete.gameObject.SetActive(true);
                    Utililty.SetButtonEnable(false, _Button_ResearchComplete);
                    _Label_ResearchPrice.text = string.Empty;
                    InvokeRepeating("ReserchTimerInvoke", 0.0f, 1.0f);
                }
            }
        }
        /// <summary>
        /// Each tick recomputes the remaining seconds from the clock rather than decrementing a
        /// counter, so a late tick still shows the true time. Example: with ResearchTime 600 and
        /// 150 seconds left, progress is 1 - 150/600 = 0.75 and the label reads 00:02:30. Once the
        /// gap drops below zero, UpdateUI switches the panel to the finished state, and
        /// UpdateReserch cancels this timer.
        /// </summary>
        private void ReserchTimerInvoke()
        {
            // null == this uses Unity's overloaded comparison, which is true once the component
            // has been destroyed.
            if (null == this || _TacticSelected == null)
            {
                CancelInvoke("ReserchTimerInvoke");
                return;
            }
            long timeGab = _TacticSelected.LevelUpCompleteTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            var timeSpan = TimeSpan.FromSeconds(timeGab);
            _Progress_Research.value = 1f - ((float)timeGab / (float)_Data.ResearchTime);
            _Label_ResearchTime.text = timeSpan.ToString();
            if (timeGab < 0)
                UpdateUI();
        }

        /// <summary>
        /// A tab with no tactic opens the switch popup for its slot and leaves the current
        /// selection unchanged. Otherwise the tab's slot becomes selected and the view is rebuilt.
        /// </summary>
        public void OnSelectTab(UIWidget_BattleDeck_TabButton_TacticListInfo tab)
        {
            if (tab.Info == null)
            {
                UIScreen_Popup.Show<UIPopupDialog_TacticSwitch>("UIPopupDialog_TacticSwitch", false,
                    (dlg) => { dlg.InitDeckInfo(tab._SlotIndex); }
                );
                return;
            }
            _SelectedSlot = tab._SlotIndex;
            _TacticSelected = tab.Info;
            UpdateUI();
        }
        void UpdateSelectTab()
        {
            for (int i = 0; i < _Widget_TabButtonList.Length; ++i)
            {
                // Slot ids of zero or below mark an empty slot, drawn as an empty tab that still
                // reports its index.
                if (_TacticInfoList.SlotList[i] <= 0)
                {
                    _Widget_TabButtonList[i].SetEmtpy(this, i);
                    continue;
                }

                _Widget_TabButtonList[i].InitInfo(this, i);
                // Only the tab whose Info equals the resolved selection is highlighted; the others
                // are cleared explicitly so a previous highlight does not linger.
                if (_Widget_TabButtonList[i].Info == _TacticSelected)
                {
                    _Widget_TabButtonList[i].SetSelected(true);
                    continue;
                }
                _Widget_TabButtonList[i].SetSelected(false);
            }
        }

        #region Content

        protected override void OnAddContentsUpdater()
        {
            // Every registration is keyed by this gameObject, which lets OnRemoveContentsUpdater
            // drop them all with one call.
            UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);

            UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpStart, gameObject, OnEvent_BattleDeck_Tactic_LvUpStart);
            UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByTime, gameObject, OnEvent_BattleDeck_Tactic_LvUpCompleteByTime);
            UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByRuby, gameObject, OnEvent_BattleDeck_Tactic_LvUpCompleteByRuby);
            UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_Change, gameObject, OnEvent_BattleDeck_Tactic_Change);

            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            var step = (Contents_Tutorial.TutorialStep)(int)args[0];
            int param1 = (int)args[1];
        }

        /// <summary>
        /// Item and money changes are handled by a full rebuild, which re-evaluates the Research
        /// button's enabled state.
        /// </summary>
        void OnEvent_Alarm_ItemChanged(params object[] args)
        {
            UpdateUI();
        }

        void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }

        /// <summary>
        /// Level-up start and both completion paths rebuild the panel, which moves the research
        /// display between its idle, running and finished states.
        /// </summary>
        void OnEvent_BattleDeck_Tactic_LvUpStart(params object[] args)
        {
            UpdateUI();
        }

        void OnEvent_BattleDeck_Tactic_LvUpCompleteByTime(params object[] args)
        {
            UpdateUI();
        }

        void OnEvent_BattleDeck_Tactic_LvUpCompleteByRuby(params object[] args)
        {
            UpdateUI();
        }

        /// <summary>
        /// args[0] is the slot that received a different tactic; InitDeckInfo re-reads the list and
        /// selects that slot.
        /// </summary>
        void OnEvent_BattleDeck_Tactic_Change(params object[] args)
        {
            int slot= (int)args[0];
            InitDeckInfo(slot);
        }
        #endregion
        #region CallBack

        public void OnButton_Back()
        {
            Hide();
        }
        
        /// <summary>
        /// Checks run in order: missing selection, then a coin shortfall (which shows a talk bubble
        /// at the Research button), then the level-up permission. Only after all three pass does
        /// the start popup open with the selected tactic.
        /// </summary>
        public void OnButton_TacticLevelUp()
        {
            if (_TacticSelected == null)
                return;

            if (NetDataContainer.UserInfo.Coin < _PriceData.Price[_Data.Lv - 1])
            {
                base.PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Research.transform);
                return;
            }
            if (TacticAlarmDictionary.CanLevelUp(_TacticSelected.ID) == false)
                return;

            UIScreen_Popup.Show<UIPopupDialog_TacticLevelUpStart>("UIPopupDialog_TacticLevelUpStart", false,
                (dlg) => { dlg.InitInfo(_TacticSelected); }
            );
        }
        /// <summary>
        /// Raises the by-time completion event with the selected tactic; the dialog itself only
        /// changes when a subscribed content event such as Tactic_LvUpCompleteByTime arrives.
        /// </summary>
        public void OnButton_TacticLevelUpComplete()
        {
            if (_TacticSelected == null)
                return;

            UIEventCallback.EventCall(UIEvent.TacticLevelUpCompleteByTime, _TacticSelected);
        }
        /// <summary>
        /// Opens the stat popup for the selected tactic, and does nothing when the slot is empty.
        /// </summary>
        public void OnButton_TacticStatInfo()
        {
            if (_TacticSelected == null)
                return;
            UIScreen_Popup.Show<UIPopupDialog_TacticStatInfo>("UIPopupDialog_TacticStatInfo", false,
                (dlg) => { dlg.InitInfo(_TacticSelected); }
            );
        }
        #endregion
    }
}
