/*
 * Shows one hero's detail popup: portrait, skills, stats or a running reincarnation countdown,
 * awaken progress, equipment slots, promotion state and a strip of other heroes to switch to. The
 * owner calls InitDeckInfo with the hero, an optional deck and the calling UI; it caches that
 * hero's table rows, builds the equipment slots, then calls UpdateUI. UpdateUI refreshes every
 * section from the cached HeroInfo and live data in NetDataContainer. It runs on show and on each
 * subscribed hero, item, money, rune or guide event that concerns the shown hero. Buttons check
 * their own preconditions, then raise UIEvent calls or open confirm popups.
 */
using ExcelData;
using InGame;
using NetCommon;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Lifecycle: OnAwakeUI runs once and builds the fixed skill widgets. InitDeckInfo can run many
    /// times, once per shown hero. UpdateUI does nothing until InitDeckInfo has set _HeroInfo.
    /// </summary>
    [UIDialogPath(DialogResType.Resources, @"Dialog/Dlg_PopupHero/UIPopupDialog_HeroInfo")]
    public class UIPopupDialog_HeroInfo : UIPopupDialog
    {
        #region -Editor

        #region -Info

        [SerializeField]
        private UIWidget_Slot_Hero _Widget_HeroSlot;
        [SerializeField]
        private UIWidget_HeroSkillInfo_Slot _Widget_Skill;
        [SerializeField]
        private UIGrid _Grid_HeroSkill;
        [SerializeField]
        private UILabel _Label_Description;

        /// <summary>
        /// Index 0 shows current and next-level battle power. Indexes 1 and 2 each show the larger
        /// stat of one pair, so the array needs at least three labels.
        /// </summary>
        [SerializeField]
        private UILabel[] _Label_Hero_Stat;
        /// <summary>
        /// Read at indexes 1 and 2 only; the sprite name is set to the stat key that won its
        /// comparison.
        /// </summary>
        [SerializeField]
        private UISprite[] _Sprite_Hero_Stat;

        #region -Level
        [SerializeField]
        private UIButton _Button_LevelUp;
        [SerializeField]
        private UILabel _Label_LevelUpPrice;
        [SerializeField]
        private UIButton _Button_Reincarnation;
        #endregion

        #region -Reincarnation

        [SerializeField]
        private GameObject _Group_StatInfo;
        [SerializeField]
        private GameObject _Group_ReincarnationDuration;
        [SerializeField]
        private UILabel _Label_Reincarnation_PassiveType;
        [SerializeField]
        private UILabel _Label_Reincarnation_PassiveAbillity;
        [SerializeField]
        private UILabel _Label_Reincarnation_RemainTime;
        [SerializeField]
        private UILabel _Label_Reincarnation_Price_DirectComplete;

        /// <summary>
        /// Written by both UpdateHeroReincarnation and UpdateHeroAwake. Since awaken runs second in
        /// UpdateUI, its value and label are the ones left on screen.
        /// </summary>
        [SerializeField]
        private UIProgressBar _Progress_CharacterEnchant;
        [SerializeField]
        private UILabel _Label_CharacterEnchant;
        [SerializeField]
        private UIButton _Button_CharacterEnchant;
        [SerializeField]
        private GameObject _Effect_UpgradeAlarm;
        #endregion

        #endregion

        #region -Equipment
        [SerializeField]
        private UIGrid _Grid_Equipment;
        /// <summary>
        /// Template cloned for every equipment slot. It is kept inactive except while spawning, so
        /// the template itself never appears.
        /// </summary>
        [SerializeField]
        private GameObject _Prefab_Widget_SlotEquipment;
        [SerializeField]
        private UIButton _Button_EquipPromotion;
        [SerializeField]
        private UILabel _Label_EquipPromotionLv;
        [SerializeField]
        private UISprite _Sprite_AlarmEquipPromotion;
        #endregion

        #region -HeroList
        [SerializeField]
        private UIGrid _Grid_HeroList;
        /// <summary>
        /// Template for hero list rows. Switched on only during each spawn, so clones start active
        /// while the template stays hidden.
        /// </summary>
        [SerializeField]
        private GameObject _Prefab_HeroListPrefab;

        [SerializeField]
        private UIButton _Button_Prev;
        [SerializeField]
        private UIButton _Button_Next;
        #endregion
        #region -Guide
        [SerializeField]
        private GameObject _Group_GuideAlarm;
        #endregion

        #region -Effect
        [SerializeField]
        private GameObject _Effect_HeroLevelUp;
        [SerializeField]
        private GameObject _Effect_EquipmentPromotion;
        #endregion

        #endregion

        /// <summary>
        /// Filled once in CreateHeroSkillList and never rebuilt; the position in the list becomes
        /// the skill number.
        /// </summary>
        private List<UIWidget_HeroSkillInfo_Slot> _Widget_SkillList = new List<UIWidget_HeroSkillInfo_Slot>();
        /// <summary>
        /// Holds only slots built from real equipment; empty placeholder slots are not added, so
        /// they are never refreshed.
        /// </summary>
        private List<UIWidget_Slot_Equipment> _EquipItemList = new List<UIWidget_Slot_Equipment>();
        /// <summary>
        /// Rows spawned for the current hero strip; RemoveHeroList despawns exactly these before
        /// each rebuild.
        /// </summary>
        private List<UIWidget_HeroInfo_HeroListInfo> _HeroList = new List<UIWidget_HeroInfo_HeroListInfo>();
        /// <summary>
        /// Null means warehouse mode, where the strip lists every owned hero instead of the deck
        /// members.
        /// </summary>
        private DeckInfo _DeckInfo = null;
        private HeroInfo _HeroInfo = null;
        private Data_UnitHero _DataHero = null;
        /// <summary>
        /// Row for the hero's current reincarnation tier, keyed by hero ID and tier.
        /// </summary>
        private Data_ReincarnationHero _DataRein = null;
        /// <summary>
        /// Row for the next reincarnation tier; its ruby price fills the direct-complete label
        /// before the timer first ticks.
        /// </summary>
        private Data_ReincarnationHero _DataReinNext = null;
        /// <summary>
        /// Next awaken tier's cost row. It stays null when no row exists, and the awaken item
        /// button checks for that.
        /// </summary>
        private Data_ReincarnationHeroAwake _DataAwakeNext = null;
        private Data_LvStatUnit _HeroLvStatData = null;
        /// <summary>
        /// Level-up price table; Price is indexed by current level minus one.
        /// </summary>
        private Data_LvUpPrice _HeroUpPrice = null;
        /// <summary>
        /// Caller that receives prev/next messages by method name when the user pages between
        /// heroes.
        /// </summary>
        private UIBase _dlgCall = null;
        //------------------------------------------------------------------------------------------------------------------------
        protected override void OnAwakeUI()
        {
            // Hides the list template so it only serves as a clone source.
            _Prefab_HeroListPrefab.SetActive(false);
            // Moves the equipment template under the dialog root. That keeps it out of
            // _Grid_Equipment's children, which RemoveEquipmentList despawns wholesale.
            _Prefab_Widget_SlotEquipment.transform.parent = transform;
            CreateHeroSkillList();
        }

        /// <summary>
        /// Entry point for each shown hero; also re-entered from OnHeroSelected when a strip row is
        /// tapped.
        /// </summary>
        public void InitDeckInfo(UIBase dlgCall, HeroInfo heroInfo, DeckInfo deckInfo)
        {
            _dlgCall = dlgCall;
            _HeroInfo = heroInfo;
            _DeckInfo = deckInfo;
            // Cached once per hero. Later handlers read _DataHero.Id and Desc without another
            // lookup.
            _DataHero = DataManager.Data_UnitHero.Find(_HeroInfo.ID);

            // Stat row for the current level; it gives MaxLv and the price table key used to find
            // _HeroUpPrice.
            _HeroLvStatData = LvStatCalculator.Data_LvStatUnit(heroInfo.ID, heroInfo.LV);
            _HeroUpPrice = DataManager.Data_LvUpPrice.Find(_HeroLvStatData.PriceTable);
        
            // Both effects start hidden for a new hero; event handlers re-enable them to replay.
            _Effect_HeroLevelUp.SetActive(false);
            _Effect_EquipmentPromotion.SetActive(false);

            // Equipment slots are rebuilt only here, not in UpdateUI, so they change only when a
            // different hero is initialised; later refreshes just update the existing slots.
            CreateEquipmentList();
            UpdateUI();
        }

        protected override void OnAddContentsUpdater()
        {
            // Each registration is keyed by this GameObject, so the single Remove below drops them
            // all together.
            UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, this.gameObject, OnEvent_Alarm_ItemChanged);
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, this.gameObject, OnEvent_Alarm_MoneyChanged);

            UIContentsUpdater.Add(Contents_Hero.Event.Hero_LvUp, this.gameObject, OnEvent_Hero_LvUp);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationByTime, this.gameObject, OnEvent_Hero_ReincarnationByTime);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationByRuby, this.gameObject, OnEvent_Hero_ReincarnationByRuby);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByTime, this.gameObject, OnEvent_Hero_ReincarnationCompelteByTime);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByRuby, this.gameObject, OnEvent_Hero_ReincarnationCompelteByRuby);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_Awake, this.gameObject, OnEvent_Hero_Awake);

            UIContentsUpdater.Add(Contents_Hero.Event.Equipment_Enchant, this.gameObject, OnEvent_Equipment_Enchant);
            UIContentsUpdater.Add(Contents_Hero.Event.Equipment_Promotion, this.gameObject, OnEvent_Equipment_Promotion);
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TablePop, this.gameObject, OnEvent_Rune_TablePop);
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TablePush, this.gameObject, OnEvent_Rune_TablePush);
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TableRemove, this.gameObject, OnEvent_Rune_TableRemove);


            UIContentsUpdater.Add(Contents_Guide.Event.Guide_StartGuide, gameObject, OnEvent_Guide_StartGuide);

            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
            
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Unsubscribes every handler added above by their shared GameObject key.
            UIContentsUpdater.Remove(this.gameObject);
        }
        //------------------------------------------------------------------------------------------------------------------------
        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            // The payload arrives boxed as an int and is cast through int to the guide enum before
            // comparing.
            var data = (Contents_Guide.GuideUIEvent)(int)args[0];
            if (data == Contents_Guide.GuideUIEvent.UIEvent_4010_OnButton_Reincarnation)
            {
                // Lets the guide flow press the reincarnation button, with the same checks as a
                // user tap.
                this.OnButton_Reincarnation();
            }
        }

        private void OnEvent_Guide_StartGuide(params object[] args)
        {
            var data = (Data_QuestGuide)args[0];
            // Shows the guide marker only when guide quest 4012 starts; other guide starts are
            // ignored.
            if (data.Id == 4012)
            {
                _Group_GuideAlarm.SetActive(true);
            }
        }

        private void OnEvent_Alarm_ItemChanged(params object[] args)
        {
            // Item and money changes carry no hero filter because costs and progress for any hero
            // may depend on them.
            UpdateUI();
        }


        private void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }

        private void OnEvent_Hero_LvUp(params object[] args)
        {
            // Hero events are broadcast for all heroes; comparing IDs keeps this dialog from
            // refreshing for other heroes.
            var info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                // Turning the effect off before on restarts it even if it was already playing from
                // an earlier level-up.
                _Effect_HeroLevelUp.SetActive(false);
                _Effect_HeroLevelUp.SetActive(true);
                UpdateUI();
            }
        }

        private void OnEvent_Hero_ReincarnationByTime(params object[] args)
        {
            var info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Hero_ReincarnationByRuby(params object[] args)
        {
            var info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }


        private void OnEvent_Hero_ReincarnationCompelteByTime(params object[] args)
        {
            var info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Hero_ReincarnationCompelteByRuby(params object[] args)
        {
            var info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Hero_Awake(params object[] args)
        {
            HeroInfo info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Equipment_Enchant(params object[] args)
        {
            HeroInfo info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Equipment_Promotion(params object[] args)
        {
            HeroInfo info = args[0] as HeroInfo;
            if (_HeroInfo.ID == info.ID)
            {
                // Same off-then-on toggle as level-up, so repeated promotions replay the effect
                // each time.
                _Effect_EquipmentPromotion.SetActive(false);
                _Effect_EquipmentPromotion.SetActive(true);
                UpdateUI();
            }
        }

        private void OnEvent_Rune_TablePop(params object[] args)
        {
            // Rune events carry the hero, a slot key and a serial number. Only the hero is used
            // here, to filter.
            var info = args[0] as HeroInfo;
            var key = (int)args[1];
            var sn = (long)args[2];

            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Rune_TablePush(params object[] args)
        {
            var info = args[0] as HeroInfo;
            var key = (int)args[1];
            var sn = (long)args[2];

            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }

        private void OnEvent_Rune_TableRemove(params object[] args)
        {
            var info = args[0] as HeroInfo;
            var key = (int)args[1];
            var sn = (long)args[2];

            if (_HeroInfo.ID == info.ID)
            {
                UpdateUI();
            }
        }




        protected override void OnShowUI()
        {
            // Refreshes on each show. Before InitDeckInfo has run, UpdateUI returns at once
            // because _HeroInfo is null.
            UpdateUI();
        }

        /// <summary>
        /// Order matters: reincarnation is computed before awaken, so awaken's settings for the
        /// shared enchant widgets win. The hero strip is fully despawned and respawned on every
        /// call.
        /// </summary>
        public override void UpdateUI()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            UpdateHeroInfo();
            UpdateHeroSkillInfo();
            UpdateHeroReincarnation();
            UpdateHeroAwake();
            UpdateEquipmentEnchantInfo();

            #region -Reincarnation
            // A positive expiry time means a reincarnation is running. The stat panel is swapped
            // for the countdown panel, and level-up pricing is skipped.
            if (_HeroInfo.ReincarnationExpireTimeSec > 0)
            {
                _Group_ReincarnationDuration.SetActive(true);
                _Group_StatInfo.SetActive(false);
                UpdateHeroReincarnationInfo();
            }
            else
            {
                _Group_ReincarnationDuration.SetActive(false);
                _Group_StatInfo.SetActive(true);
                UpdateHeroStatInfo();
                UpdateLvUpPrice();
            }
            #endregion

            #region -HeroList
            // With a deck the strip shows only its members; otherwise every owned hero.
            if (_DeckInfo != null)
            {
                CreateDeckHeroList();
            }
            else
            {
                CreateWarehouseHeroList();
            }
            #endregion

            UpdateGuide();
        }

        private void UpdateGuide()
        {
            // Starts guide quest 4010 only when both that quest is available and this hero can
            // reincarnate right now.
            if (QuestConditionDictionary.CanStartGuideQuest(4010))
            {
                var canReincarnation = HeroAlarmDictionary.CanReincarnation(_HeroInfo.ID);
                if (canReincarnation)
                {
                    UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4010);
                }
            }


            // The marker tracks quest 4012's availability on every refresh, so it hides again once
            // that quest can no longer start.
            _Group_GuideAlarm.SetActive(QuestConditionDictionary.CanStartGuideQuest(4012));
        }

        private void UpdateHeroReincarnation()
        {
            // Both tiers are looked up by (hero ID, tier) pairs; the next tier is the current
            // count plus one.
            _DataRein = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation));
            _DataReinNext = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation + 1));
            // The widgets are marked as maxed and dimmed whenever the tier count is 5 or the level
            // is anything but 99. Only a level 99 hero below five tiers gets the un-dimmed branch.
            if (_DataRein.Reincarnation_Count == 5 ||
                _HeroInfo.LV != 99)
            {
                // max
                Utililty.SetButtonDimmed(false, _Button_CharacterEnchant);
                _Progress_CharacterEnchant.value = 1f;
                _Label_CharacterEnchant.text = string.Empty;
            }
            else
            {
                var data = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation + 1));
                Utililty.SetButtonDimmed(true, _Button_CharacterEnchant);
            }
        }

        private void UpdateHeroAwake()
        {
            // The upgrade alarm effect mirrors whether awaken is possible now.
            var canAwake = HeroAlarmDictionary.CanAwake(_HeroInfo.ID);

            _Effect_UpgradeAlarm.SetActive(canAwake);

            _DataAwakeNext = DataManager.Data_ReincarnationHeroAwake.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Awake + 1));

            // At 5 or more awakens, the bar shows full and the count label is cleared.
            if (_HeroInfo.Awake >= 5)
            {
                // max
                Utililty.SetButtonDimmed(false, _Button_CharacterEnchant);
                _Progress_CharacterEnchant.value = 1f;
                _Label_CharacterEnchant.text = string.Empty;
            }
            else
            {
                int needCount = _DataAwakeNext.ItemCount;
                // Owned count is clamped to the need, so the bar never exceeds 1. For example,
                // needing 10 and holding 14 shows "10/10" with value 1.
                int haveCount = Mathf.Min(needCount, NetDataContainer.GetItemCount(_DataAwakeNext.ItemId));

                _Progress_CharacterEnchant.value = (float)haveCount / (float)needCount;
                _Label_CharacterEnchant.text = string.Format("{0}/{1}", haveCount, needCount);

                Utililty.SetButtonDimmed(true, _Button_CharacterEnchant);
            }
        }

        private void UpdateLvUpPrice()
        {
            // At max level the level-up button is replaced by the reincarnation button, dimmed by
            // whether reincarnation is allowed now.
            if (_HeroInfo.LV == _HeroLvStatData.MaxLv)
            {
                _Button_Reincarnation.gameObject.SetActive(true);
                var canReincarnation = HeroAlarmDictionary.CanReincarnation(_DataHero.Id);
                Utililty.SetButtonDimmed(canReincarnation, _Button_Reincarnation);

                _Button_LevelUp.gameObject.SetActive(false);
            }
            else
            {
                _Button_Reincarnation.gameObject.SetActive(false);
                _Button_LevelUp.gameObject.SetActive(true);

                int totalEnchantCount = _HeroInfo.GetEnchantTotal();
                var data = LvStatCalculator.Data_LvStatUnit(_HeroInfo.ID, _HeroInfo.LV + 1);

                // Only coin prices update the label and button; for other price types both keep
                // whatever they showed before.
                if (_HeroUpPrice.PriceType == PriceType.Coin)
                {
                    int coin = NetDataContainer.UserInfo.Coin;
                    // Level 1 reads Price[0], level 2 reads Price[1], and so on. The button is
                    // enabled when the owned coin is at least that amount.
                    int needCoin = _HeroUpPrice.Price[_HeroInfo.LV - 1];
                    _Label_LevelUpPrice.text = needCoin.ToString("n0");

                    Utililty.SetButtonEnable((needCoin <= coin), _Button_LevelUp);
                }
            }
        }


        private void UpdateHeroReincarnationInfo()
        {
            // Picks the title for the selected passive's type; a type outside the three listed
            // leaves the label unchanged.
            var data = DataManager.Data_ReincarnationHeroPassiveSkill.Find(_HeroInfo.ReincarnationSelectedPassive);
            if (data.PassiveType == ReincarnationPassiveType.Offensive)
            {
                _Label_Reincarnation_PassiveType.text = DataManager.GetString("IDS_Reincarnation_title_5");
            }
            else if (data.PassiveType == ReincarnationPassiveType.Defensive)
            {
                _Label_Reincarnation_PassiveType.text = DataManager.GetString("IDS_Reincarnation_title_6");
            }
            else if (data.PassiveType == ReincarnationPassiveType.Util)
            {
                _Label_Reincarnation_PassiveType.text = DataManager.GetString("IDS_Reincarnation_title_7");
            }

            StringBuilder builder = new StringBuilder();
            // Tooltip rows compare the stat now (value1) with the next tier (value2).
            List<TooltipData> list = TooltipReincarnationPassive.Stat(_HeroInfo, _HeroInfo.Reincarnation + 1, data.PassiveType, 2);
            for (int i = 0; i < list.Count; i++)
            {
                TooltipData info = list[i];
                string name = Tooltip.GetStatName(info.type);

                float inc = info.value2 - info.value1;
                // Builds an NGUI colour-tagged line. With value1 10 and value2 12.5 it gives
                // "10[009900](+2.5)[-]". A negative change prints its own minus sign, and zero
                // prints "(0.0)".
                string value = string.Format("{0}[009900]({1}{2:F1})[-]", info.value1, inc > 0 ? "+" : string.Empty, inc);
                builder.Append(string.Format("{0} : {1}", name, value));

                // Newline only between entries, so the label has no trailing blank line.
                if (i + 1 < list.Count)
                {
                    builder.Append("\n");
                }
            }

            _Label_Reincarnation_PassiveAbillity.text = builder.ToString();
            _Label_Reincarnation_Price_DirectComplete.text = _DataReinNext.Complete_PriceRuby.ToString("N0");
            // Cancelling first stops repeated UpdateUI calls from stacking several one-second
            // timers.
            CancelInvoke("UpdateReincarnationTimer");
            // Unity looks the timer up by method name, so renaming UpdateReincarnationTimer would
            // silently stop the countdown.
            InvokeRepeating("UpdateReincarnationTimer", 1f, 1f);
        }

        private void UpdateReincarnationTimer()
        {
            DateTime NowTime = DateTime.UtcNow;

            // 남은 초
            var RemainTimeSec = _HeroInfo.ReincarnationExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(NowTime, DataManager.GMT);
            if (RemainTimeSec < 0)
            {
                // Once the time has passed, the timer stops and a full refresh picks the panel
                // again from the hero's expiry field.
                CancelInvoke("UpdateReincarnationTimer");
                UpdateUI();
                // finish
            }
            else
            {
                _Label_Reincarnation_RemainTime.text = TimeSpan.FromSeconds(RemainTimeSec).ToString();
                // Each tick replaces the initial price from _DataReinNext with the value
                // PriceChecker computes for this hero now.
                _Label_Reincarnation_Price_DirectComplete.text = NetCommon.PriceChecker.GetReincarnationPrice(_HeroInfo).ToString("N0");
            }
        }

        private void UpdateHeroSkillInfo()
        {
            for (int i = 0; i < _Widget_SkillList.Count; ++i)
            {
                // Skill slots are numbered 1 to 4, matching the four widgets built in
                // CreateHeroSkillList.
                _Widget_SkillList[i].InitInfo(_HeroInfo, i + 1);
            }
        }

        private void UpdateHeroInfo()
        {
            _Widget_HeroSlot.Init(_HeroInfo);
            // Alarm badges are suppressed on the large portrait in this dialog.
            _Widget_HeroSlot.SetAlarm(false);
            _Label_Description.text = DataManager.GetString(_DataHero.Desc);
        }

        private void UpdateHeroStatInfo()
        {
            // Current stats use the hero's real state; next stats are rebuilt from the same fields
            // with only the level raised by one.
            StatArray st = HeroStat.GetHeroStat(_HeroInfo, NetDataContainer.Item_InfoList, true);
            StatArray nextSt = HeroStat.GetHeroStat(_HeroInfo.ID,
                                                    _HeroInfo.LV + 1,
                                                    _HeroInfo.Reincarnation,
                                                    _HeroInfo.ReincarnationPassiveSkill.ToArray(),
                                                    HeroStat.GetHeroEquipmentsData(_HeroInfo.EquipInfoList.ToArray()),
                                                    _HeroInfo.RuneSNList,
                                                    NetDataContainer.Item_InfoList, true);

            int power = Stat.CalcBattlePower(st);
            int nextPower = Stat.CalcBattlePower(nextSt);

            // Shown as "current>next", for example "1200>1350".
            _Label_Hero_Stat[0].text = string.Format("{0}>{1}", power, nextPower);

            // Shows whichever of the two stats is larger; a tie shows MGD.
            if (st[StatType.PSD] > st[StatType.MGD])
            {
                _Label_Hero_Stat[1].text = st[StatType.PSD].ToString("N0");
                _Sprite_Hero_Stat[1].spriteName = "PSD";
            }
            else
            {
                _Label_Hero_Stat[1].text = st[StatType.MGD].ToString("N0");
                _Sprite_Hero_Stat[1].spriteName = "MGD";
            }

            // Marks the sprite for redraw after its sprite name changed.
            _Sprite_Hero_Stat[1].SetDirty();

            // Same choice for the second pair; a tie shows MGR.
            if (st[StatType.ARM] > st[StatType.MGR])
            {
                _Label_Hero_Stat[2].text = st[StatType.ARM].ToString("N0");
                _Sprite_Hero_Stat[2].spriteName = "ARM";
            }
            else
            {
                _Label_Hero_Stat[2].text = st[StatType.MGR].ToString("N0");
                _Sprite_Hero_Stat[2].spriteName = "MGR";
            }

            _Sprite_Hero_Stat[2].SetDirty();
        }

        public void OnRuneSelected(UIWidget_HeroInfo_AwakenRunSlot widget)
        {
            // Empty rune slots open nothing.
            if (widget.IsEmpty())
            {
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_RuneTablePop>("UIPopupDialog_RuneTablePop", false, delegate (UIPopupDialog_RuneTablePop dlg)
            {
                dlg.InitInfo(_HeroInfo, widget._RuneSlotID);
            });
        }

        #region -Equipment
        private void UpdateEquipmentEnchantInfo()
        {
            // The promotion index is zero-based, so index 0 is shown as level 1 in the localized
            // format.
            _Label_EquipPromotionLv.text = string.Format(DataManager.GetString("IDS_HEROINFO_title_2"), _HeroInfo.EquipPromotionIndex + 1);

            var canEquipPromotion = HeroAlarmDictionary.CanEquipPromotion(_DataHero.Id);
            _Sprite_AlarmEquipPromotion.gameObject.SetActive(canEquipPromotion);

            for (int i = 0; i < _EquipItemList.Count; ++i)
            {
                _EquipItemList[i].UpdateUI();
            }

            // The game setting lists the required enchant grade per promotion step, separated by
            // commas. An index at or past the list's length means no further step exists.
            string[] ValueStrArray = DataManager.Data_Config_GameSetting.Find(GameSetting.EquipmentPromotion_Count).Value.Split(',');
            if (_HeroInfo.EquipPromotionIndex >= ValueStrArray.Length)
            {
                // maximum
                Utililty.SetButtonEnable(false, _Button_EquipPromotion);
                return;
            }

            // For example, with "3,5,7" and index 1 every equipped item needs grade 5 or more. An
            // empty equipment list leaves isEnchantMax true.
            int maxGradeReq = int.Parse(ValueStrArray[_HeroInfo.EquipPromotionIndex]);
            bool isEnchantMax = true;
            for (int i = 0; i < _HeroInfo.EquipInfoList.Count; ++i)
            {
                if (maxGradeReq > _HeroInfo.EquipInfoList[i].EnchantGrade)
                {
                    isEnchantMax = false;
                    break;
                }
            }

            Utililty.SetButtonEnable(isEnchantMax, _Button_EquipPromotion);
        }

        private void CreateEquipmentList()
        {
            RemoveEquipmentList();
            // The template is active only while cloning, so the spawned copies start active.
            _Prefab_Widget_SlotEquipment.SetActive(true);

            // There are always four slots: real equipment fills the first ones and the rest are
            // empty placeholders. Equipment past the fourth entry is not shown.
            for (int i = 0; i < 4; ++i)
            {
                if (i < _HeroInfo.EquipInfoList.Count)
                {
                    CreateEquipInfo(_HeroInfo, _HeroInfo.EquipInfoList[i], i);
                }
                else
                {
                    CreateEmptyInfo(i);
                }
            }

            _Grid_Equipment.Reposition();
            _Prefab_Widget_SlotEquipment.SetActive(false);
        }

        private void RemoveEquipmentList()
        {
            // Clears references before despawning so refreshes never touch despawned slots.
            _EquipItemList.Clear();

            // The count is read before the loop and the first child is despawned each pass.
            // DetachChildren then unparents anything left, so new slots start in an empty grid.
            int count = _Grid_Equipment.transform.childCount;
            for (int i = 0; i < count; ++i)
            {
                Entity.Despawn(_Grid_Equipment.transform.GetChild(0));
            }
            _Grid_Equipment.transform.DetachChildren();
        }

        private void CreateEquipInfo(HeroInfo heroInfo, EquipInfo equipInfo, int slotID)
        {
            var go = Entity.Spawn(_Prefab_Widget_SlotEquipment.transform).gameObject;

            var slot = go.GetComponent<UIWidget_Slot_Equipment>();
            slot.InitEquipSlot(heroInfo, equipInfo);

            // Reparented after spawning and its scale reset, so the grid's own scale does not
            // distort the slot.
            slot.transform.parent = _Grid_Equipment.transform;
            slot.transform.localScale = Vector3.one;

            _EquipItemList.Add(slot);
        }

        private void CreateEmptyInfo(int slotID)
        {
            var go = Entity.Spawn(_Prefab_Widget_SlotEquipment.transform).gameObject;

            var slot = go.GetComponent<UIWidget_Slot_Equipment>();
            slot.InitEmtptySlot();

            slot.transform.parent = _Grid_Equipment.transform;
            slot.transform.localScale = Vector3.one;
        }

        #endregion

        private void CreateHeroSkillList()
        {
            // Runs four times (1 to 4), producing one widget per skill number.
            for (int i = 1; i < 5; ++i)
            {
                GameObject skillGo = Instantiate(_Widget_Skill.gameObject) as GameObject;
                var skill = skillGo.GetComponent<UIWidget_HeroSkillInfo_Slot>();

                skill.transform.parent = _Grid_HeroSkill.transform;
                skill.transform.localScale = Vector3.one;
                skill.transform.localPosition = Vector3.zero;

                _Widget_SkillList.Add(skill);
            }

            // The source widget is hidden after cloning so only the four copies show.
            _Widget_Skill.gameObject.SetActive(false);
            _Grid_HeroSkill.Reposition();
        }

        private void CreateDeckHeroList()
        {
            RemoveHeroList();

            for (int i = 0; i < _DeckInfo.HeroIdList.Length; ++i)
            {
                // Non-positive IDs mark empty deck positions and get no row.
                if (_DeckInfo.HeroIdList[i] <= 0)
                {
                    continue;
                }

                HeroInfo info = NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[i]);

                CreateHeroInfoSlot(i, info);
            }

            _Grid_HeroList.Reposition();
        }

        private void CreateWarehouseHeroList()
        {
            RemoveHeroList();

            var heroList = NetDataContainer.UserInfo.Hero_InfoList.HeroList;
            for (int i = 0; i < heroList.Count; ++i)
            {
                CreateHeroInfoSlot(i, heroList[i]);
            }

            _Grid_HeroList.Reposition();
        }

        private void CreateHeroInfoSlot(int index, HeroInfo heroInfo)
        {
            // The template is toggled on only around the spawn so that the clone starts active.
            _Prefab_HeroListPrefab.SetActive(true);
            var go = Entity.Spawn(_Prefab_HeroListPrefab.transform).gameObject;

            var heroSlot = go.GetComponent<UIWidget_HeroInfo_HeroListInfo>();

            heroSlot.transform.parent = _Grid_HeroList.transform;
            heroSlot.transform.localScale = Vector3.one;
            heroSlot.transform.localPosition = Vector3.zero;
            // Each row keeps this dialog and the deck, and calls OnHeroSelected when tapped.
            heroSlot.InitDeckInfo(this, _DeckInfo, heroInfo);
            // Highlights the row whose HeroInfo equals the shown one under HeroInfo's == operator.
            heroSlot.SetSelected(heroInfo == _HeroInfo);
            _HeroList.Add(heroSlot);

            _Prefab_HeroListPrefab.SetActive(false);
        }

        private void RemoveHeroList()
        {
            for (int i = 0; i < _HeroList.Count; ++i)
            {
                Entity.Despawn(_HeroList[i].transform);
            }

            _HeroList.Clear();
            // Detaches any remaining grid children after despawning so Reposition lays out only
            // new rows.
            _Grid_HeroList.transform.DetachChildren();
        }




        public void OnButton_Back()
        {
            Hide();
        }

        public void OnButton_HeroLevelUp()
        {
            // Repeats the checks from UpdateLvUpPrice because the button can still be pressed
            // while those checks fail.
            if (_HeroInfo.LV == _HeroLvStatData.MaxLv)
            {
                return;
            }

            int totalEnchantCount = _HeroInfo.GetEnchantTotal();
            var data = LvStatCalculator.Data_LvStatUnit(_HeroInfo.ID, _HeroInfo.LV + 1);
            // The next level requires a minimum total enchant count across all equipment; below it
            // the tap does nothing.
            if (totalEnchantCount < data.LimitEquipEnchantAll)
            {
                return;
            }


            // Short on coin shows a talk bubble at the button instead of sending the request.
            if (NetDataContainer.UserInfo.Coin < _HeroUpPrice.Price[_HeroInfo.LV - 1])
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_LevelUp.transform);
                return;
            }

            UIEventCallback.EventCall(UIEvent.HeroLevelUp, _HeroInfo);
        }

        public void OnButton_HeroStatInfo()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_HeroStatInfo>("UIPopupDialog_HeroStatInfo", false, delegate (UIPopupDialog_HeroStatInfo dlg)
            {
                dlg.InitInfo(_HeroInfo);
            });
        }

        public void OnButton_HeroAwakeItemInfo()
        {
            if (_DataAwakeNext == null)
            {
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_ItemInfo>("UIPopupDialog_ItemInfo", false, delegate (UIPopupDialog_ItemInfo dlg)
            {
                dlg.InitItemInfo(_DataAwakeNext.ItemId, 0);
            });
        }

        public void OnButton_Awake()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            var canAwake = HeroAlarmDictionary.CanAwake(_HeroInfo.ID);
            if (canAwake == false)
            {
                return;
            }

            UIEventCallback.EventCall(UIEvent.HeroAwake, _HeroInfo);
        }

        public void OnButton_Reincarnation()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // Reincarnation is refused while the tier count equals the awaken count, so an awaken
            // is needed before each further tier.
            if (_HeroInfo.Reincarnation == _HeroInfo.Awake)
            {
                return;
            }

            _DataRein = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation));
            // Re-reads the current tier row here, since this can run from a guide event before any
            // refresh. Tier 5 is the cap.
            if (_DataRein.Reincarnation_Count == 5)
            {
                return;
            }


            // The ruby cost comes from PriceChecker; if it is unaffordable, a talk bubble appears
            // instead of the confirm popup.
            if (NetCommon.PriceChecker.GetReincarnationPrice(_HeroInfo) > NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Reincarnation.transform);
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationConfirm>("UIPopupDialog_HeroReincarnationConfirm", false, delegate (UIPopupDialog_HeroReincarnationConfirm dlg)
            {
                dlg.InitInfo(_HeroInfo);
            });
        }

        public void OnButton_ReincarnationDirectComplete()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            // The direct-complete price is taken from the next tier's row; with no row, or too few
            // rubies, nothing is sent and no message is shown.
            var data = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation + 1));
            if (data == null)
            {
                return;
            }

            if (data.Complete_PriceRuby > NetDataContainer.UserInfo.Ruby)
            {
                return;
            }

            UIEventCallback.EventCall(UIEvent.HeroReincarnationCompleteByRuby, _HeroInfo);
        }


        public void OnButton_EquipmentPromotion()
        {
            var canEquipPromotion = HeroAlarmDictionary.CanEquipPromotion(_DataHero.Id);
            if (canEquipPromotion == false)
            {
                return;
            }

            // Promotion is confirmed in a separate popup rather than sent directly.
            UIScreen_Popup.Show<UIPopupDialog_HeroEquipPromotionConfirm>("UIPopupDialog_HeroEquipPromotionConfirm", false, delegate (UIPopupDialog_HeroEquipPromotionConfirm dlg)
            {
                dlg.InitInfo(_HeroInfo);
            });
        }





        public void OnButton_RuneTable()
        {
            UIScreen_Popup.Show<UIPopupDialog_HeroRuneTable>("UIPopupDialog_HeroRuneTable", false, delegate (UIPopupDialog_HeroRuneTable dlg)
            {
                dlg.InitDeckInfo(_HeroInfo);

                // If guide quest 4012 is available when the rune table opens, its marker here is
                // hidden and the guide is started.
                if (QuestConditionDictionary.CanStartGuideQuest(4012))
                {
                    _Group_GuideAlarm.SetActive(false);
                    UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4012);
                }
            });
        }

        public void OnButton_Prev()
        {
            // Hides first, then asks the caller to open the previous hero. SendMessage calls a
            // method by that name on the caller's GameObject.
            Hide();
            if (null != _dlgCall)
            {
                _dlgCall.SendMessage("OnButton_HeroInfo_Prev");
            }
        }

        public void OnButton_Next()
        {
            Hide();
            if (null != _dlgCall)
            {
                _dlgCall.SendMessage("OnButton_HeroInfo_Next");
            }
        }

        public void OnHeroSelected(HeroInfo info)
        {
            // Keeps the same caller and deck and reinitialises for the tapped hero, which rebuilds
            // the equipment and refreshes everything.
            InitDeckInfo(_dlgCall, info, _DeckInfo);
        }

    }

}
