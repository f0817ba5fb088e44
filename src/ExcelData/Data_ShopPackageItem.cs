namespace ExcelData
{
    /// <summary>
    /// Package contents: recharge amounts for each currency, plus parallel Item, Grade, Count and
    /// RuneDir arrays.
    /// </summary>
    public class Data_ShopPackageItem : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// MarketGoodsID
        /// </summary>
        public string MarketGoodsID;

        /// <summary>
        /// PriceType
        /// </summary>
        public PriceType PriceType;

        /// <summary>
        /// Price
        /// </summary>
        public int Price;

        /// <summary>
        /// Ruby_Recharge
        /// </summary>
        public int Ruby_Recharge;

        /// <summary>
        /// Coin_Recharge
        /// </summary>
        public int Coin_Recharge;

        /// <summary>
        /// Hp_Recharge
        /// </summary>
        public int Hp_Recharge;

        /// <summary>
        /// AdvancedHammer_Recharge
        /// </summary>
        public int AdvancedHammer_Recharge;

        /// <summary>
        /// NormalHammer_Recharge
        /// </summary>
        public int NormalHammer_Recharge;

        /// <summary>
        /// ItemList
        /// </summary>
        public int ItemCount;

        /// <summary>
        /// ItemId(Excel Key)
        /// </summary>
        public int[] Item;

        /// <summary>
        /// Grade 콤마 구분
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// ItemCount
        /// </summary>
        public int[] Count;

        /// <summary>
        /// RuneDir
        /// </summary>
        public int[] RuneDir;
    }
}
