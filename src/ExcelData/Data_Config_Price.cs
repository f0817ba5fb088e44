namespace ExcelData
{
    /// <summary>
    /// Keyed by PriceConfig, so each price config has one row; Price stays raw text until parsed.
    /// </summary>
    public class Data_Config_Price : DataBase
    {
        /// <summary>
        /// PriceConfig
        /// </summary>
        [PrimaryKey]
        public PriceConfig PriceConfig;

        /// <summary>
        /// PriceType
        /// </summary>
        public PriceType PriceType;

        /// <summary>
        /// Price
        /// </summary>
        public string Price;
    }
}
