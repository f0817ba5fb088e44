/*
 * Computes an equipment item's stats and battle power from its ID and enchant grade. The stats
 * come only from the enchant row keyed by (ID, grade). The equipment row just has to exist;
 * otherwise an empty StatArray is returned.
 */
using ExcelData;

namespace NetCommon
{
    public class EquipmentStat : Stat
    {
        public static StatArray GetStat(EquipInfo info)
        {
            return GetStat(info.ID, info.EnchantGrade);
        }

        public static StatArray GetStat(int id, int enchant)
        {
            var result = new StatArray();

            var equiData = DataManager.Data_SkillEquipment.Find(id);
            if (equiData == null)
            {
                return result;
            }
            var dataEnchant = DataManager.Data_EnchantEquipment.Find(new TwoKey(id, enchant));
            if (dataEnchant != null)
            {
                result.Add(dataEnchant);
            }

            return result;
        }

        public static int BattlePower(int id, int enchant)
        {
            var result = GetStat(id, enchant);
            return CalcBattlePower(result);
        }
    }
}
