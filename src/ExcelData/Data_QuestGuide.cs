/*
 * Adds a CompleteQuestIdList string column to the inherited Data_QuestBase fields.
 */
namespace ExcelData
{
    public class Data_QuestGuide : Data_QuestBase
    {
        /// <summary>
        /// CompleteQuestIdList
        /// </summary>
        public string CompleteQuestIdList;
    }
}
