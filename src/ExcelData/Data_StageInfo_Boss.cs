namespace ExcelData
{
    /// <summary>
    /// 보스 컨텐츠
    /// </summary>
    public class Data_StageInfo_Boss : Data_StageInfoBase
    {
    }
}
