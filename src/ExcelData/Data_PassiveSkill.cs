namespace ExcelData
{
    /// <summary>
    /// 패시브 스킬 공통
    /// </summary>
    public class Data_PassiveSkill : Data_SkillBase
    {
    }
}
