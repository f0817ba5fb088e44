namespace ExcelData
{
    /// <summary>
    /// Each row maps one GameSetting key to its raw Value text, so a key appears at most once.
    /// </summary>
    public class Data_Config_GameSetting : DataBase
    {
        /// <summary>
        /// Key
        /// </summary>
        [PrimaryKey]
        public GameSetting Key;

        /// <summary>
        /// Value
        /// </summary>
        public string Value;
    }
}
