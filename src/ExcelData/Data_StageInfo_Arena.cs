namespace ExcelData
{
    /// <summary>
    /// Arena stage extras: coin reward settings and prices for resets and extra plays.
    /// </summary>
    public class Data_StageInfo_Arena : Data_StageInfoBase
    {
        /// <summary>
        /// RewardCoin_Base
        /// </summary>
        public int RewardCoin_Base;

        /// <summary>
        /// RewardCoin_Arg1
        /// </summary>
        public int RewardCoin_Arg1;

        /// <summary>
        /// RewardCoin_Devision
        /// </summary>
        public int[] RewardCoin_Devision;

        /// <summary>
        /// PlayCoolReset_PriceType
        /// </summary>
        public PriceType PlayCoolReset_PriceType;

        /// <summary>
        /// PlayCoolReset_Price
        /// </summary>
        public int PlayCoolReset_Price;

        /// <summary>
        /// PlayCountPriceType
        /// </summary>
        public PriceType PlayCountPriceType;

        /// <summary>
        /// PlayCountPrice
        /// </summary>
        public string PlayCountPrice;
    }
}
