/*
 * Shows a hero after reincarnation: a slot widget built from its ID, level, reincarnation, awake
 * state and total enchant, plus one label listing six stats with their gains.
 */
using System.Text;
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroReincarnationSuccess")]
    public class UIPopupDialog_HeroReincarnationSuccess : UIPopupDialog
    {
        [SerializeField] private UIWidget_Slot_Hero _Widget_SlotInfo_After;
        [SerializeField] private UILabel _Label_StatList;

        private HeroInfo _HeroInfo;

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Nothing is drawn until InitInfo has stored a hero.
            if (_HeroInfo == null)
                return;

            _Widget_SlotInfo_After.Init(_HeroInfo.ID, _HeroInfo.LV, _HeroInfo.Reincarnation, _HeroInfo.Awake, _HeroInfo.GetEnchantTotal());

            var stringStatsBuilder = new StringBuilder();
            var stats = TooltipHero.Reincarnation(_HeroInfo, 0);
            // Each line is value1 followed by a green "(+delta)" with one decimal. The order is
            // battle power, speed, power, defence, luck, then magic. For value1 100 and value2
            // 120, the line reads "100[009900](+20.0)[-]". The plus sign is written literally, not
            // chosen by the sign of the delta.
            stringStatsBuilder.Append($"{stats[TooltipType.BattlePower].value1}[009900](+{(stats[TooltipType.BattlePower].value2 - stats[TooltipType.BattlePower].value1):F1})[-]\n");
            stringStatsBuilder.Append($"{stats[TooltipType.GRO_SPEED].value1}[009900](+{(stats[TooltipType.GRO_SPEED].value2 - stats[TooltipType.GRO_SPEED].value1):F1})[-]\n");
            stringStatsBuilder.Append($"{stats[TooltipType.GRO_POWER].value1}[009900](+{(stats[TooltipType.GRO_POWER].value2 - stats[TooltipType.GRO_POWER].value1):F1})[-]\n");
            stringStatsBuilder.Append($"{stats[TooltipType.GRO_DEFENCE].value1}[009900](+{(stats[TooltipType.GRO_DEFENCE].value2 - stats[TooltipType.GRO_DEFENCE].value1):F1})[-]\n");
            stringStatsBuilder.Append($"{stats[TooltipType.GRO_LUCK].value1}[009900](+{(stats[TooltipType.GRO_LUCK].value2 - stats[TooltipType.GRO_LUCK].value1):F1})[-]\n");
            // The last line has no trailing newline, so the label ends on the magic value.
            stringStatsBuilder.Append($"{stats[TooltipType.GRO_MAGIC].value1}[009900](+{(stats[TooltipType.GRO_MAGIC].value2 - stats[TooltipType.GRO_MAGIC].value1):F1})[-]");

            _Label_StatList.text = stringStatsBuilder.ToString();
        }
    }
}
