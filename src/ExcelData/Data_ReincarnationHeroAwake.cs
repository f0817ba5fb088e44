namespace ExcelData
{
    /// <summary>
    /// Keyed by hero Id and Awake_Count; gives the fragment item and count for each awakening step.
    /// </summary>
    public class Data_ReincarnationHeroAwake : DataBase
    {
        /// <summary>
        /// Id - 영웅Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Awake_Count
        /// </summary>
        [PrimaryKey]
        public int Awake_Count;

        /// <summary>
        /// 재료로 드랍되는 조각아이템
        /// </summary>
        public int ItemId;

        /// <summary>
        /// 재료로 드랍되는 조각아이템개수
        /// </summary>
        public int ItemCount;
    }
}
