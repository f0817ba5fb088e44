namespace ExcelData
{
    /// <summary>
    /// 인첸트(강화) 공통
    /// </summary>
    public class Data_EnchantBase : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Grade
        /// </summary>
        [PrimaryKey]
        public int Grade;

        /// <summary>
        /// MaxGrade
        /// </summary>
        public int MaxGrade;

        /// <summary>
        /// PriceCoin
        /// </summary>
        public int PriceCoin;
    }
}
