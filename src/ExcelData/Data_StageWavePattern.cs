namespace ExcelData
{
    /// <summary>
    /// One wave pattern: monster ids spawned after Delay.
    /// </summary>
    public class Data_StageWavePattern : DataBase
    {
        /// <summary>
        /// Index
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Delay
        /// </summary>
        public float Delay;

        /// <summary>
        /// Monster_Id
        /// </summary>
        public int[] Monster_Id;
    }
}
