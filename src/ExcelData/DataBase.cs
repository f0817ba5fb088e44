namespace ExcelData
{
    /// <summary>
    /// 모든 테이블 행(Data_*)의 기반 클래스.
    /// </summary>
    public abstract class DataBase
    {
    }
}
