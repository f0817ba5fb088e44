/*
 * Two comparers that order battle units by one stat, chosen at construction and read from
 * Data.Stat[statType]. Sort_Unit_STAT_Descending puts larger values first and
 * Sort_Unit_STAT_Ascending puts smaller values first. Each implements both the non-generic
 * IComparer, which casts its object arguments, and IComparer<AUnitBattle>, with the same logic in
 * both.
 */
using System.Collections.Generic;
namespace InGame
{
    public class Sort_Unit_STAT_Descending : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        private ExcelData.StatType statType;

        public Sort_Unit_STAT_Descending(ExcelData.StatType statType)
        {
            this.statType = statType;
        }

        #region IComparer Impliments
        public int Compare(object x, object y)
        {
            // These direct casts throw InvalidCastException when an argument is not an
            // AUnitBattle.
            AUnitBattle unitX = (AUnitBattle)x;
            AUnitBattle unitY = (AUnitBattle)y;

            // Returning -1 when x is larger places x first; for example, 120 against 80 gives -1,
            // so the 120 unit sorts ahead. Equal values return 0, and List.Sort does not keep
            // their original order.
            if (unitX.Data.Stat[statType] > unitY.Data.Stat[statType])
                return -1;

            if (unitX.Data.Stat[statType] < unitY.Data.Stat[statType])
                return 1;

            return 0;
        }
        #endregion

        #region IComparer<AUnitBattle> Impliments
        public int Compare(AUnitBattle x, AUnitBattle y)
        {
            if (x.Data.Stat[statType] > y.Data.Stat[statType])
                return -1;

            if (x.Data.Stat[statType] < y.Data.Stat[statType])
                return 1;

            return 0;
        }
        #endregion

    }

    public class Sort_Unit_STAT_Ascending : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        private ExcelData.StatType statType;

        public Sort_Unit_STAT_Ascending(ExcelData.StatType statType)
        {
            this.statType = statType;
        }

        #region IComparer Impliments
        public int Compare(object x, object y)
        {
            AUnitBattle unitX = (AUnitBattle)x;
            AUnitBattle unitY = (AUnitBattle)y;

            // This reverses the descending comparer: the smaller value returns -1 and is placed
            // first.
            if (unitX.Data.Stat[statType] < unitY.Data.Stat[statType])
                return -1;

            if (unitX.Data.Stat[statType] > unitY.Data.Stat[statType])
                return 1;

            return 0;
        }
        #endregion

        #region IComparer<AUnitBattle> Impliments
        public int Compare(AUnitBattle x, AUnitBattle y)
        {

            if (x.Data.Stat[statType] < y.Data.Stat[statType])
                return -1;

            if (x.Data.Stat[statType] > y.Data.Stat[statType])
                return 1;

            return 0;
        }
        #endregion

    }
}
