namespace ExcelData
{
    /// <summary>
    /// 해당 설정파일은 첫 유저 생성시 사용하는 설정 데이터입니다.
    /// </summary>
    public class Data_Config_UserStartSetting : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Coin
        /// </summary>
        public int Coin;

        /// <summary>
        /// Ruby
        /// </summary>
        public int Ruby;

        /// <summary>
        /// 승급 망치
        /// </summary>
        public int AdvancedHammer;

        /// <summary>
        /// 일반 망치
        /// </summary>
        public int NormalHammer;

        /// <summary>
        /// HeroList - HeroID 콤마 구분
        /// </summary>
        public string HeroList;

        /// <summary>
        /// TacticList - TacticID 콤마 구분
        /// </summary>
        public string TacticList;

        /// <summary>
        /// Deck1Heros
        /// </summary>
        public string Deck1Heros;

        /// <summary>
        /// Deck1Tactics
        /// </summary>
        public string Deck1Tactics;

        /// <summary>
        /// Deck1IndunID
        /// </summary>
        public int Deck1IndunID;

        #region 초기 지급 아이템
        /// <summary>
        /// ItemList
        /// </summary>
        public int ItemCount;

        /// <summary>
        /// ItemID(Excel Key) 콤마 구분
        /// </summary>
        public int[] Item;

        /// <summary>
        /// Grade 콤마 구분
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// Count(아이템 개수)
        /// </summary>
        public int[] Count;

        /// <summary>
        /// OpenQuestIdList
        /// </summary>
        public string OpenQuestIdList;
        #endregion
    }
}
