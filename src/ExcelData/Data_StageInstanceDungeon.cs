namespace ExcelData
{
    /// <summary>
    /// Dungeon entry, gated by summoner level and by LimitClearDungeonId; StageCount is the number
    /// of stages it holds.
    /// </summary>
    public class Data_StageInstanceDungeon : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// DungeonType
        /// </summary>
        public DungeonType DungeonType;

        /// <summary>
        /// Name
        /// DungeonType 이 MakeSummon 이면 소환 몬스터 Leadimg
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// StageCount
        /// </summary>
        public int StageCount;

        /// <summary>
        /// LimitSummonerLv
        /// </summary>
        public int LimitSummonerLv;

        /// <summary>
        /// LimitClearDungeonId
        /// </summary>
        public int LimitClearDungeonId;

        /// <summary>
        /// UIBossIcon
        /// </summary>
        public string UIBossIcon;
    }  

}
