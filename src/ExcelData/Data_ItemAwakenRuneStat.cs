namespace ExcelData
{
    /// <summary>
    /// Stat range for one rune stat id: a StatType bounded by Min and Max.
    /// </summary>
    public class Data_ItemAwakenRuneStat : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// StatType
        /// </summary>
        public StatType StatType;

        /// <summary>
        /// Min
        /// </summary>
        public float Min;

        /// <summary>
        /// Max
        /// </summary>
        public float Max;
    }
}
