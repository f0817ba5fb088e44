namespace ExcelData
{
    /// <summary>
    /// Keyed by OrderId; GroupId gathers the rows used for a treasure draw, and the arrays are
    /// parallel by index.
    /// </summary>
    public class Data_TreasureItemList : DataBase
    {
        /// <summary>
        /// OrderId
        /// </summary>
        [PrimaryKey]
        public int OrderId;

        /// <summary>
        /// GroupId
        /// </summary>
        public int GroupId;

        /// <summary>
        /// ItemSlot
        /// </summary>
        public int ItemSlot;

        /// <summary>
        /// ItemId(Excel Key)
        /// </summary>
        public int[] Item;

        /// <summary>
        /// Grade
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// RuneDir
        /// </summary>
        public int[] RuneDir;

        /// <summary>
        /// Per
        /// </summary>
        public int[] Per;

        /// <summary>
        /// CountMin
        /// </summary>
        public int[] CountMin;

        /// <summary>
        /// CountMax
        /// </summary>
        public int[] CountMax;
    }
}
