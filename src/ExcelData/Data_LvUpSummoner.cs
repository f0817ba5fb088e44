namespace ExcelData
{
    /// <summary>
    /// 레벨 업에 필요한 경험치 및 소환사 스탯 데이터
    /// </summary>
    public class Data_LvUpSummoner : DataBase
    {
        /// <summary>
        /// Lv
        /// </summary>
        [PrimaryKey]
        public int Lv;

        /// <summary>
        /// Exp
        /// </summary>
        public int Exp;

        /// <summary>
        /// HpMaxCount
        /// </summary>
        public int HpMaxCount;

        /// <summary>
        /// HpHealPercent
        /// </summary>
        public int HpHealPercent;
    }
}
