namespace ExcelData
{
    /// <summary>
    /// TooltipList stays raw text.
    /// </summary>
    public class Data_Tooltip : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// 전투중에 지속적으로 나오는 툴팁 처리
        /// </summary>
        public string TooltipList;
    }
}
