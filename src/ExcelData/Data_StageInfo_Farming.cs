namespace ExcelData
{
    /// <summary>
    /// Farming run settings: Duration_Min, a ruby cost to finish at once, and coin and ruby reward
    /// ranges.
    /// </summary>
    public class Data_StageInfo_Farming : Data_StageInfoBase
    {
        /// <summary>
        /// Duration_Min
        /// </summary>
        public int Duration_Min;

        /// <summary>
        /// DirectComplete_Ruby
        /// </summary>
        public int DirectComplete_Ruby;

        /// <summary>
        /// Coin_Min
        /// </summary>
        public int Coin_Min;

        /// <summary>
        /// Coin_Max
        /// </summary>
        public int Coin_Max;

        /// <summary>
        /// Ruby_Min
        /// </summary>
        public int Ruby_Min;

        /// <summary>
        /// Ruby_Max
        /// </summary>
        public int Ruby_Max;
    }
}
