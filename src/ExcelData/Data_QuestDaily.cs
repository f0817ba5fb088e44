/*
 * Adds one ObjectiveArg1 integer column to the inherited Data_QuestBase fields.
 */
namespace ExcelData
{
    public class Data_QuestDaily : Data_QuestBase
    {
        public int ObjectiveArg1;
    }
}
