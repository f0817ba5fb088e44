/*
 * Turns raw stats into level-scaled ones. It first grows the five base stats by level times their
 * growth rates, then derives HP, PSD, ARM, MGD, MGR, CRI and ATTD from the grown values.
 */
using UnityEngine;
using System;
using ExcelData;

namespace ExcelData
{
    public static class StatCalculator
    {
        // Stat&Loot 계산공식
        public static StatArray Make(ref StatArray stat, int charLv, JobType charJob)
        {
            // Mutates stat in place and returns the same instance, so calling Make twice applies
            // growth twice. Base stats must grow first because the derived lines read them.
            // Example: POWER 10, GRO_POWER 2 and charLv 5 give POWER 20, then HP increases by 360.
            stat[StatType.SPEED] = stat[StatType.SPEED] + ((charLv) * stat[StatType.GRO_SPEED]);
            stat[StatType.POWER] = stat[StatType.POWER] + ((charLv) * stat[StatType.GRO_POWER]);
            stat[StatType.DEFENCE] = stat[StatType.DEFENCE] + ((charLv) * stat[StatType.GRO_DEFENCE]);
            stat[StatType.LUCK] = stat[StatType.LUCK] + ((charLv) * stat[StatType.GRO_LUCK]);
            stat[StatType.MAGIC] = stat[StatType.MAGIC] + ((charLv) * stat[StatType.GRO_MAGIC]);
            
            stat[StatType.HP] = stat[StatType.HP] + (stat[StatType.POWER] * 18);

            // Math.Round with no mode rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            stat[StatType.PSD] = stat[StatType.PSD] + ((stat[StatType.POWER]) + (float)Math.Round((double)(stat[StatType.SPEED] * 0.2f + stat[StatType.LUCK] * 0.2f)));
            stat[StatType.ARM] = stat[StatType.ARM] + ((float)Math.Round((double)(stat[StatType.DEFENCE] * 0.2f)));
            stat[StatType.MGD] = stat[StatType.MGD] + ((float)Math.Round((double)(stat[StatType.MAGIC] * 2.4f)));
            stat[StatType.MGR] = stat[StatType.MGR] + ((float)Math.Round((double)(stat[StatType.MAGIC] * 0.1f + stat[StatType.DEFENCE] * 0.05f)));
            stat[StatType.CRI] = stat[StatType.CRI] + ((float)Math.Round((double)(stat[StatType.LUCK] / 9f)));

            stat[StatType.ATTD] = stat[StatType.ATTD] + ((float)Math.Round((double)(stat[StatType.SPEED] / 15f)));

            return stat;
        }
    }// class
}// namespace
