/*
 * Holds the shared formulas that turn a summed StatArray into integers: battle power, max HP and
 * HP regen.
 */
using System;

namespace NetCommon
{
    public class Stat
    {
        public static int CalcBattlePower(ExcelData.StatArray stat)
        {
            // Averages offense ((PSD+MGD)*17 + ACT*2 + CRI*0.5)*0.5 with defense (HP*0.1 +
            // (ARM+MGR)*17 + ATTD*0.02)*5. For example, PSD 10 alone gives offense 85 and a total
            // of 42.5, which rounds to 42.
            float battlePower = (((stat[ExcelData.StatType.PSD] + stat[ExcelData.StatType.MGD]) * 17 +
                                  stat[ExcelData.StatType.ACT] * 2 + stat[ExcelData.StatType.CRI] * 0.5f) * 0.5f +
                                 (stat[ExcelData.StatType.HP] * 0.1f + (stat[ExcelData.StatType.ARM] + stat[ExcelData.StatType.MGR]) * 17 +
                                  stat[ExcelData.StatType.ATTD] * 0.02f) * 5f) * 0.5f;
            // Negative totals become 0.
            return (int)Math.Round(Math.Max(0, battlePower));
        }

        public static int CalcMaxHP(ExcelData.StatArray stat)
        {
            float hp = stat[ExcelData.StatType.HP];
            return (int)Math.Round(hp);
        }

        public static int CalcHPRegen(ExcelData.StatArray stat)
        {
            float hp = stat[ExcelData.StatType.RGT];
            return (int)Math.Round(hp);
        }
    }
}
