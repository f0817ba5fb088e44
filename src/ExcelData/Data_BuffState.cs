namespace ExcelData
{
    /// <summary>
    /// One row per buff state Id; StateType is an array, so a single state can carry several
    /// BuffStateType flags at once.
    /// </summary>
    public class Data_BuffState : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// StateType
        /// </summary>
        public BuffStateType[] StateType;

        /// <summary>
        /// BlockHitAnim
        /// </summary>
        public bool BlockHitAnim;

        /// <summary>
        /// AirBorneActionSettingId
        /// </summary>
        public string Param_AirBorneActionSettingId;
    }
}
