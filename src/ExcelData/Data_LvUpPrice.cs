namespace ExcelData
{
    /// <summary>
    /// Level-up cost table: Price holds the cost for each step, paid in PriceType.
    /// </summary>
    public class Data_LvUpPrice : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// PriceType
        /// </summary>
        public PriceType PriceType;

        /// <summary>
        /// Count
        /// </summary>
        public int Count;

        /// <summary>
        /// Price
        /// </summary>
        public int[] Price;
    }
}
