/*
 * Lets the player pick one of three reincarnation passives for the hero's next reincarnation and
 * start it either free over time or instantly for ruby. InitInfo looks up the reincarnation row
 * for the hero's reincarnation count plus one, and without that row UpdateUI draws nothing. The
 * passive buttons change the selected index and redraw the check marks and bonus text. The free
 * path passes the selection on to the warning dialog, while the ruby path raises the event
 * directly.
 */
using System.Text;
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroReincarnationConfirm")]
    public class UIPopupDialog_HeroReincarnationConfirm : UIPopupDialog
    {
        [SerializeField] private UISprite[] _Sprite_Bonus_Checked;
        [SerializeField] private UISprite[] _Sprite_Bonus_Unchecked;
        [SerializeField] private UILabel[] _Label_Bonus_Ability;
        [SerializeField] private UILabel _Label_PriceRirect;
        [SerializeField] private UILabel _Label_RandomLevel;
        [SerializeField] private UILabel _Label_FreeButtonTime;

        private HeroInfo _HeroInfo;
        private Data_ReincarnationHero _HeroReinData;
        private Data_ReincarnationHeroAwake _HeroAwakeData;
        /// <summary>
        /// Index into the passive slots and into the row's PassiveSkill array, set to 0, 1 or 2 by
        /// the three passive buttons.
        /// </summary>
        private int _SelectedPassive = 0;

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            _HeroReinData = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroInfo.ID, heroInfo.Reincarnation + 1));
            _HeroAwakeData = DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(heroInfo.ID, heroInfo.Awake));
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_HeroReinData == null)
                return;

            for (int i = 0; i < _Sprite_Bonus_Unchecked.Length; ++i)
            {
                _Sprite_Bonus_Checked[i].gameObject.SetActive(i == _SelectedPassive);
                _Sprite_Bonus_Unchecked[i].gameObject.SetActive(i != _SelectedPassive);
                // The slot index is cast straight to ReincarnationPassiveType, so slot order
                // follows that enum's values.
                _Label_Bonus_Ability[i].text = GetPassiveInfo((ReincarnationPassiveType)i);
            }

            // Integer division truncates, so 7200 seconds shows 2 hours and 5400 shows 1.
            _Label_FreeButtonTime.text = string.Format(DataManager.GetString("IDS_Reincarnation_btn_3"), _HeroReinData.DurationSec / 3600);
            _Label_PriceRirect.text = _HeroReinData.Complete_PriceRuby.ToString();
            _Label_RandomLevel.text = string.Format(DataManager.GetString("IDS_Reincarnation_btn_4"), _HeroReinData.LevelMin, _HeroReinData.LevelMax);
        }

        public string GetPassiveInfo(ReincarnationPassiveType type)
        {
            var stringBuilder = new StringBuilder();
            var tooltipDatas = TooltipReincarnationPassive.Stat(_HeroInfo, _HeroInfo.Reincarnation + 1, type, 2);
            for (int i = 0; i < tooltipDatas.Count; ++i)
            {
                var tooltipData = tooltipDatas[i];
                var statName = Tooltip.GetStatName(tooltipData.type);
                float delta = (tooltipData.value2 - tooltipData.value1);
                // Shows the current value, then the change in green between NGUI colour tags. For
                // example, value1 10 and value2 12.5 give "10[009900](+2.5)[-]". A negative delta
                // keeps its own minus sign, and zero gets no sign.
                var statValue = $"{tooltipData.value1}[009900]({(delta > 0 ? "+" : string.Empty)}{delta:F1})[-]";
                stringBuilder.Append($"{statName} : {statValue}");

                // A newline goes only between entries, not after the last one.
                if (i + 1 < tooltipDatas.Count)
                    stringBuilder.Append("\n");
            }

            return stringBuilder.ToString();
        }

        public void OnButton_Passive1()
        {
            _SelectedPassive = 0;
            UpdateUI();
        }

        public void OnButton_Passive2()
        {
            _SelectedPassive = 1;
            UpdateUI();
        }

        public void OnButton_Passive3()
        {
            _SelectedPassive = 2;
            UpdateUI();
        }

        public void OnButton_Reincarnation_Free()
        {
            UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationWarning>("UIPopupDialog_HeroReincarnationWarning", false, (UIPopupDialog_HeroReincarnationWarning dlg) =>
            {
                // The warning receives the passive skill value from the row, not the slot index.
                dlg.InitInfo(_HeroInfo, false, _HeroReinData.PassiveSkill[_SelectedPassive]);
            });
            // Hides itself after queuing the warning popup; the warning also asks to hide this
            // dialog type when confirmed.
            Hide();
        }

        public void OnButton_Reincarnation_Ruby()
        {
            bool hasEnoughRuby = _HeroReinData.Complete_PriceRuby <= NetDataContainer.UserInfo.Ruby;
            // When ruby falls short nothing happens, and the dialog stays open.
            if (hasEnoughRuby)
            {
                UIEventCallback.EventCall(UIEvent.HeroReincarnationByRuby, _HeroInfo, _HeroReinData.PassiveSkill[_SelectedPassive]);
                Hide();
            }
        }

        public void OnButton_Cancel()
        {
            Hide();
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }
    }
}
