namespace ExcelData
{
    /// <summary>
    /// 장비 스킬
    /// </summary>
    public class Data_SkillEquipment : Data_PassiveSkill
    {
    }
}
