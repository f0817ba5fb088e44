/*
 * Stage row type with no members beyond those in Data_StageInfoBase.
 */
namespace ExcelData
{
    public class Data_StageInfo_Training : Data_StageInfoBase
    {
    }
}
