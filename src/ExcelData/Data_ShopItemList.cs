namespace ExcelData
{
    /// <summary>
    /// Shop slots as parallel arrays: Item, Grade, Count, PriceType, Price and RuneDir share one
    /// index per entry.
    /// </summary>
    public class Data_ShopItemList : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// ItemCount
        /// </summary>
        public int ItemCount;

        /// <summary>
        /// ItemId(Excel Key)
        /// </summary>
        public int[] Item;

        /// <summary>
        /// Grade
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// ItemCount
        /// </summary>
        public int[] Count;

        /// <summary>
        /// PriceType
        /// </summary>
        public PriceType[] PriceType;

        /// <summary>
        /// Price
        /// </summary>
        public int[] Price;

        /// <summary>
        /// RuneDir
        /// </summary>
        public int[] RuneDir;
    }
}
