namespace ExcelData
{
    /// <summary>
    /// Keyed by the pair of Id and Grade, so one item Id can have a row for each grade.
    /// </summary>
    public class Data_Item : DataBase
    {
        /// <summary>
        /// ItemId
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Grade
        /// </summary>
        [PrimaryKey]
        public int Grade;

        /// <summary>
        /// Type
        /// </summary>
        public ItemType Type;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// 분해 획득 코드
        /// </summary>
        public int Resell;
    }
}
