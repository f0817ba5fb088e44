namespace ExcelData
{
    /// <summary>
    /// Mining adds a separate wave list for trap monsters.
    /// </summary>
    public class Data_StageInfo_Mining : Data_StageInfoBase
    {
        /// <summary>
        /// TrapMonster_MaxWave
        /// </summary>
        public int TrapMonster_MaxWave;

        /// <summary>
        /// TrapMonster_Wave_Index
        /// </summary>
        public string[] TrapMonster_Wave_Index;

        /// <summary>
        /// TrapMonster_Wave_Patten
        /// </summary>
        public string[] TrapMonster_Wave_Patten;
    }
}
