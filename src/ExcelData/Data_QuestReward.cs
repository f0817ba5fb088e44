namespace ExcelData
{
    /// <summary>
    /// Reward bundle: currencies come as flat amounts, and ItemID, Grade, ItemCount and RuneDir are
    /// parallel arrays read by one index.
    /// </summary>
    public class Data_QuestReward : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// SummonerExp
        /// </summary>
        public int SummonerExp;

        /// <summary>
        /// Coin
        /// </summary>
        public int Coin;

        /// <summary>
        /// Ruby
        /// </summary>
        public int Ruby;

        /// <summary>
        /// 일반 망치 개수
        /// </summary>
        public int NormalHammer;

        /// <summary>
        /// 승급 망치 개수
        /// </summary>
        public int AdvancedHammer;

        /// <summary>
        /// Count
        /// </summary>
        public int Count;

        /// <summary>
        /// ItemID(Excel Key) 콤마 구분
        /// </summary>
        public int[] ItemID;

        /// <summary>
        /// Grade 콤마 구분
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// ItemList
        /// </summary>
        public int[] ItemCount;

        /// <summary>
        /// RuneDir
        /// </summary>
        public int[] RuneDir;
    }
}
