namespace ExcelData
{
    /// <summary>
    /// Treasure type, how many rewards it gives from RewardGroupId, its price, and the
    /// double-chance values.
    /// </summary>
    public class Data_TreasureSetting : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// TreasureType
        /// </summary>
        public NetCommon.DataDefine.TreasureType TreasureType;

        /// <summary>
        /// RewardItemCount
        /// </summary>
        public int RewardItemCount;

        /// <summary>
        /// RewardGroupId
        /// </summary>
        public int RewardGroupId;

        /// <summary>
        /// PriceType
        /// </summary>
        public PriceType PriceType;

        /// <summary>
        /// Price
        /// </summary>
        public int Price;

        /// <summary>
        /// DoubleChance
        /// </summary>
        public int DoubleChance;

        /// <summary>
        /// DoubleChanceSuccess
        /// </summary>
        public int DoubleChanceSuccess;
    }
}
