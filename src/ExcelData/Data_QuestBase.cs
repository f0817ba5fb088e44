namespace ExcelData
{
    /// <summary>
    /// Common quest columns; OpenQuestIdList stays raw text, and ObjectiveCount is the amount
    /// ObjectiveType must reach.
    /// </summary>
    public class Data_QuestBase : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// QuestType
        /// </summary>
        public QuestType QuestType;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// LimitSummonerLv
        /// </summary>
        public int LimitSummonerLv;

        /// <summary>
        /// 퀘스트 오픈 조건
        /// </summary>
        public string OpenQuestIdList;

        /// <summary>
        /// 목표타입
        /// </summary>
        public QuestObjectiveType ObjectiveType;

        /// <summary>
        /// 목표 수치
        /// </summary>
        public int ObjectiveCount;
    }
}
