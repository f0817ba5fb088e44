namespace ExcelData
{
    /// <summary>
    /// Summoned unit that lasts for LifeTime; SummonKeep is a flag for whether it is kept.
    /// </summary>
    public class Data_UnitSummon : Data_UnitBase
    {
        /// <summary>
        /// LifeTime
        /// </summary>
        public float LifeTime;

        /// <summary>
        /// SummonKeep
        /// </summary>
        public bool SummonKeep;

        /// <summary>
        /// Skill
        /// </summary>
        public int[] Skill;

        /// <summary>
        /// RegenBuffIDs
        /// </summary>
        public int[] RegenBuffIDs;

        /// <summary>
        /// RegenSkill
        /// </summary>
        public int RegenSkill;
    }
}
