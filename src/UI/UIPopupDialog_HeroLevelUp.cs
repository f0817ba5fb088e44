/*
 * Shows a hero's current and next level with their battle power and the coin price of the next
 * level, and sets the level-up button's dimmed state. InitInfo stores the hero and calls UpdateUI,
 * which caches the level stat row and price table. OnButton_LevelUp later reads those cached
 * values, so UpdateUI must have run before the button is handled. While registered, money changes
 * and hero level-up events redraw the dialog.
 */
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroLevelUp")]
    public class UIPopupDialog_HeroLevelUp : UIPopupDialog
    {
        [SerializeField] private UILabel[] _Label_Lv;
        [SerializeField] private UILabel[] _Label_Power;
        [SerializeField] private UILabel _Label_Price;
        [SerializeField] private UIButton _Button_LevelUp;

        private HeroInfo _HeroInfo;
        /// <summary>
        /// Level stat row and price table for the hero's current level, refreshed on each UpdateUI.
        /// </summary>
        private Data_LvStatUnit _HeroLvStatData;
        private Data_LvUpPrice _HeroUpPrice;

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_HeroInfo == null)
                return;

            _HeroLvStatData = LvStatCalculator.Data_LvStatUnit(_HeroInfo.ID, _HeroInfo.LV);
            _HeroUpPrice = DataManager.Data_LvUpPrice.Find(_HeroLvStatData.PriceTable);

            // At first this only means "below max level". Only then is a price read and the flag
            // narrowed to whether coin covers it. At max level the price label is blank and the
            // flag is false.
            var enoughCoin = _HeroLvStatData.MaxLv > _HeroInfo.LV;
            if (enoughCoin)
            {
                // The price is indexed by current level minus one, so a level 3 hero pays Price[2]
                // to reach level 4.
                var price = _HeroUpPrice.Price[_HeroInfo.LV - 1];
                _Label_Price.text = price.ToString();
                enoughCoin = NetDataContainer.UserInfo.Coin >= price;
            }
            else
                _Label_Price.text = string.Empty;
            UpdateStatInfo();
            Utililty.SetButtonDimmed(enoughCoin, _Button_LevelUp);
        }

        void UpdateStatInfo()
        {
            _Label_Lv[0].text = string.Format("Lv.{0}", _HeroInfo.LV);
            _Label_Lv[1].text = string.Format("Lv.{0}", _HeroInfo.LV + 1);

            // Current power uses the owned item list. Next-level power rebuilds the stat from the
            // same reincarnation, passives, equipment and runes, with only the level raised by
            // one.
            var power = Stat.CalcBattlePower(HeroStat.GetHeroStat(_HeroInfo, NetDataContainer.Item_InfoList, true));
            var upPower = Stat.CalcBattlePower(HeroStat.GetHeroStat(_HeroInfo.ID, _HeroInfo.LV + 1, _HeroInfo.Reincarnation, _HeroInfo.ReincarnationPassiveSkill.ToArray(), HeroStat.GetHeroEquipmentsData(_HeroInfo.EquipInfoList.ToArray()), _HeroInfo.RuneSNList, NetDataContainer.Item_InfoList, true));

            _Label_Power[0].text = power.ToString();
            _Label_Power[1].text = ">" + upPower.ToString();
        }

        public void OnButton_LevelUp()
        {
            // Relies on the stat row and price cached by the last UpdateUI call.
            if (_HeroInfo.LV == _HeroLvStatData.MaxLv)
                return;

            var enchantTotal = _HeroInfo.GetEnchantTotal();
            var _HeroUpLvStatData = LvStatCalculator.Data_LvStatUnit(_HeroInfo.ID, _HeroInfo.LV + 1);
            // Besides level and coin, the hero's total equipment enchant must reach the next
            // level's LimitEquipEnchantAll, or the press is ignored without feedback.
            if (enchantTotal < _HeroUpLvStatData.LimitEquipEnchantAll)
                return;

            var hasEnoughMoney = NetDataContainer.UserInfo.Coin >= _HeroUpPrice.Price[_HeroInfo.LV - 1];
            if (hasEnoughMoney)
                UIEventCallback.EventCall(UIEvent.HeroLevelUp, _HeroInfo);
            else
                PlayTalk(InGame.GameConstData.Instance.UITalkInfoList.UI_Need_Coin, _Button_LevelUp.transform);
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_LvUp, gameObject, OnEvent_BattleDeck_Hero_LvUp);
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removing by gameObject drops both registrations added above.
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }

        public void OnEvent_BattleDeck_Hero_LvUp(params object[] args)
        {
            UpdateUI();
        }
    }
}
