namespace ExcelData
{
    /// <summary>
    /// 유닛 스킬
    /// </summary>
    public class Data_LvStatUnitSkill : Data_LvStatActiveSkill
    {
    }
}
