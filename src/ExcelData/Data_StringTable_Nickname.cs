namespace ExcelData
{
    /// <summary>
    /// Nickname row keyed by SN.
    /// </summary>
    public class Data_StringTable_Nickname : DataBase
    {
        /// <summary>
        /// SN
        /// </summary>
        [PrimaryKey]
        public int SN;

        /// <summary>
        /// Nickname
        /// </summary>
        public string Nickname;
    }
}
