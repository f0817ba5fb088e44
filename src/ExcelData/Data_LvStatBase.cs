namespace ExcelData
{
    /// <summary>
    /// 레벨 스탯의 공용 모델
    /// </summary>
    public class Data_LvStatBase : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Lv
        /// </summary>
        [PrimaryKey]
        public int Lv;

        /// <summary>
        /// MaxLv
        /// </summary>
        public int MaxLv;

        /// <summary>
        /// AutoFill
        /// </summary>
        public bool AutoFill;

        /// <summary>
        /// PriceTable
        /// </summary>
        public int PriceTable;

        /// <summary>
        /// Copies only the base key and level fields; the subclasses call this and then copy their
        /// own fields.
        /// </summary>
        public void Set(Data_LvStatBase data)
        {
            Id = data.Id;
            Lv = data.Lv;
            MaxLv = data.MaxLv;
            AutoFill = data.AutoFill;
            PriceTable = data.PriceTable;
        }
    }
}
