namespace ExcelData
{
    /// <summary>
    /// Unit skill; a lower SkillPriority runs first.
    /// </summary>
    public class Data_SkillUnit : Data_ActiveSkill
    {
        /// <summary>
        /// UnitSkillType
        /// </summary>
        public UnitSkillType UnitSkillType;

        /// <summary>
        /// 스킬은 우선순위 기반으로 Active 수행함 낮은숫자가 높은 우선순위
        /// </summary>
        public int SkillPriority;

        /// <summary>
        /// TeleportType
        /// </summary>
        public TeleportType TeleportType;

        /// <summary>
        /// TeleportOffset
        /// </summary>
        public float TeleportOffset;

        /// <summary>
        /// Anim
        /// </summary>
        public string Anim;
    }
}
