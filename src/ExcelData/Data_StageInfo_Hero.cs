/*
 * Declares no members; all columns and wave methods come from Data_StageInfoBase.
 */
namespace ExcelData
{
    public class Data_StageInfo_Hero : Data_StageInfoBase
    {
    }
}
