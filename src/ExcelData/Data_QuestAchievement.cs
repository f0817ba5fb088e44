namespace ExcelData
{
    /// <summary>
    /// 업적 퀘스트
    /// </summary>
    public class Data_QuestAchievement : Data_QuestBase
    {
        /// <summary>
        /// ObjectiveArg1
        /// </summary>
        public int ObjectiveArg1;
    }
}
