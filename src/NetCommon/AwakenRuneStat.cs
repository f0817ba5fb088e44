/*
 * Computes stats for a 3x3 grid of awakened runes and rolls the stats a rune gets when enchanted.
 * GetStat sums each slotted rune's stat list and extra stat. It can add a line bonus whose percent
 * CalcLineBonus derives from how many of the grid's eight lines GetLineBonusCount finds filled
 * with runes of one ID. GetEnchantStat and GetExtraStat read the rune row keyed by (rune ID,
 * grade) and roll values from it. GetRuneStat picks a weighted bucket using the cumulative table
 * that GetNormalizedPercentage builds from a game setting.
 */
using System;
using System.Collections.Generic;
using ExcelData;

namespace NetCommon
{
    public class AwakenRuneStat : Stat
    {
        /// <summary>
        /// 원하는 코어 파라메터로 코어 
        /// </summary>
        /// <param name="runeSnList"> 3x3 코어 sn 리스트 </param>
        public static StatArray GetStat(long[] runeSnList, Item_InfoList infoList, bool includeBonus)
        {
            StatArray result = new StatArray();

            for (int i = 0; i < runeSnList.Length; i++)
            {
                // Serial numbers of zero or below are skipped.
                if (runeSnList[i] <= 0)
                    continue;
                var info = infoList.FindRuneInfo(runeSnList[i]);
                if (info != null)
                {
                    for (int j = 0; j < info.StatInfoList.Count; j++)
                    {
                        result[info.StatInfoList[j].StatType] += info.StatInfoList[j].StatValue;
                    }

                    result[info.ExtraStat.StatType] += info.ExtraStat.StatValue;
                }
            }

            if (!includeBonus)
                return result;

            // rate is a percent. With 2 matching lines, rate is 0.2 * 4 = 0.8, so the copy is
            // scaled by 0.008 and the total becomes 100.8% of the base sum.
            var rate = CalcLineBonus(runeSnList, infoList);
            var lineBonus = new StatArray(result);
            lineBonus.Multiply(rate * 0.01f);
            result.Add(lineBonus);

            return result;
        }

        /// <summary>
        /// Returns 0.2 * 2^count as a percent. For example, 1 line gives 0.4, 3 lines give 1.6, and
        /// all 8 give 51.2; no line gives 0.
        /// </summary>
        public static float CalcLineBonus(long[] runeSnList, Item_InfoList infoList)
        {
            int count = GetLineBonusCount(runeSnList, infoList);
            if (count == 0)
                return 0;

            double rate = Math.Pow(2, (double)count);

            return 0.2f * (float)rate;
        }

        /// <summary>
        /// True only when all three serial numbers resolve through FindBySN and share one ID; any
        /// missing item fails the line.
        /// </summary>
        public static bool IsLineBonus(long sn1, long sn2, long sn3, Item_InfoList infoList)
        {
            var info1 = infoList.FindBySN(sn1);
            if (info1 == null)
                return false;
            var info2 = infoList.FindBySN(sn2);
            if (info2 == null)
                return false;
            var info3 = infoList.FindBySN(sn3);
            if (info3 == null)
                return false;

            if (info1.ID == info2.ID && info2.ID == info3.ID && info1.ID == info3.ID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Expects at least nine entries in row-major order, indices 0–2 being the top row. It
        /// checks three rows, three columns and both diagonals, so the count is 0 to 8.
        /// </summary>
        public static int GetLineBonusCount(long[] runeSnList, Item_InfoList infoList)
        {
            int count = 0;

            if (IsLineBonus(runeSnList[0], runeSnList[1], runeSnList[2], infoList))
                count++;
            if (IsLineBonus(runeSnList[3], runeSnList[4], runeSnList[5], infoList))
                count++;
            if (IsLineBonus(runeSnList[6], runeSnList[7], runeSnList[8], infoList))
                count++;
            if (IsLineBonus(runeSnList[0], runeSnList[3], runeSnList[6], infoList))
                count++;
            if (IsLineBonus(runeSnList[1], runeSnList[4], runeSnList[7], infoList))
                count++;
            if (IsLineBonus(runeSnList[2], runeSnList[5], runeSnList[8], infoList))
                count++;
            if (IsLineBonus(runeSnList[0], runeSnList[4], runeSnList[8], infoList))
                count++;
            if (IsLineBonus(runeSnList[2], runeSnList[4], runeSnList[6], infoList))
                count++;

            return count;
        }

        /// <summary>
        /// 기본 강화스텟 얻기
        /// </summary>
        /// <param name="grade"> 코어 성급 </param>
        public static List<RuneInfo.StatInfo> GetEnchantStat(int awakenRuneID, int grade)
        {
            // Returns an empty list when no row matches (rune ID, grade).
            var result = new List<RuneInfo.StatInfo>();

            var itemData = DataManager.Data_ItemAwakenRune.Find(new TwoKey(awakenRuneID, grade));

            if (itemData == null)
            {
                return result;
            }

            // DefaultStat is a comma-separated list of stat row IDs. Each ID adds one StatInfo
            // with its own independent roll, and a non-integer entry makes int.Parse throw.
            var arrDefaultStat = itemData.DefaultStat.Split(',');
            for (int i = 0; i < arrDefaultStat.Length; i++)
            {
                int statIndex = int.Parse(arrDefaultStat[i]);
                var statData = DataManager.Data_ItemAwakenRuneStat.Find(statIndex);
                var statInfo = new RuneInfo.StatInfo();
                statInfo.StatType = statData.StatType;
                statInfo.StatValue = GetRuneStat(statData);
                result.Add(statInfo);
            }

            return result;
        }

        /// <summary>
        /// Returns a fraction of the stat's Max − Min range chosen by a weighted roll. If no bucket
        /// exceeds the roll, it returns 0.
        /// </summary>
        private static float GetRuneStat(Data_ItemAwakenRuneStat itemData)
        {
            float result = 0;

            // Uses the shared generator so calls made close together still roll independently.
            int randomNumber = UnityEngine.Random.Range(0, 100);
            // Range(0, 100) excludes 100, so the roll runs from 0.00 to 0.99 in steps of 0.01.
            float randomPercentage = randomNumber * 0.01f;

            float[] normalizedPercentage = GetNormalizedPercentage(DataManager.Data_Config_GameSetting.Find(GameSetting.RuneAwaken_Percentage).Value);
            string[] strFluctuation = DataManager.Data_Config_GameSetting.Find(GameSetting.RuneAwaken_Ability).Value.Split(',');
            // Index i selects both the weight bucket and the percent in RuneAwaken_Ability, so
            // both settings must list the same number of entries.
            for (int i = 0; i < normalizedPercentage.Length; i++)
            {
                if (normalizedPercentage[i] > randomPercentage)
                {
                    float range = itemData.Max - itemData.Min;
                    // Example: weights "50,30,20" give thresholds [0.5, 0.8, 1.0], so a roll of
                    // 0.65 picks index 1. With Ability "10,50,100", Min 10 and Max 30, the result
                    // is 20 * 0.5 = 10.
                    result += range * (int.Parse(strFluctuation[i]) * 0.01f);
                    break;
                }
            }

            return result;
        }

        /// <param name="grade"> 코어 성급 </param>
        public static RuneInfo.StatInfo GetExtraStat(int awakenRuneID, int grade)
        {
            // A missing (rune ID, grade) row returns a StatInfo left at its defaults.
            var result = new RuneInfo.StatInfo();

            var itemData = DataManager.Data_ItemAwakenRune.Find(new TwoKey(awakenRuneID, grade));

            if (itemData == null)
            {
                return result;
            }

            var arrExtraStat = itemData.ExtraStat.Split(',');

            // The int overload of Range excludes its upper bound, so each listed ID is equally
            // likely.
            int rnd = UnityEngine.Random.Range(0, arrExtraStat.Length);
            int extraIndex = int.Parse(arrExtraStat[rnd]);
            var statData = DataManager.Data_ItemAwakenRuneStat.Find(extraIndex);
            result.StatType = statData.StatType;
            result.StatValue = UnityEngine.Random.Range(statData.Min, statData.Max);
            return result;
        }

        /// <summary>
        /// Turns comma-separated weights into cumulative fractions; "1,1,2" becomes [0.25, 0.5,
        /// 1.0]. If all weights are zero, every entry is NaN, so GetRuneStat matches no bucket.
        /// </summary>
        public static float[] GetNormalizedPercentage(string str)
        {
            var fluctuationValue = new List<float>();

            float maximumRate = 0f;
            var strArr = str.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                float rate = float.Parse(strArr[i]);
                maximumRate += rate;

                fluctuationValue.Add(rate);
            }

            for (int i = 0; i < fluctuationValue.Count; i++)
            {
                fluctuationValue[i] = fluctuationValue[i] / maximumRate;

                if (i > 0)
                    fluctuationValue[i] += fluctuationValue[i - 1];
            }

            return fluctuationValue.ToArray();
        }
    }
}
