namespace ExcelData
{
    /// <summary>
    /// Maps a rescue character id to its resource string.
    /// </summary>
    public class Data_StageResueCharacter : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// CharacterRes
        /// </summary>
        public string CharacterRes;
    }
}
