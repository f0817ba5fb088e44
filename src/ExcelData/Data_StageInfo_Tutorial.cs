/*
 * Declares no members; all columns and methods come from Data_StageInfoBase.
 */
namespace ExcelData
{
    public class Data_StageInfo_Tutorial : Data_StageInfoBase
    {
    }
}
