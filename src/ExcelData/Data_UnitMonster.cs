namespace ExcelData
{
    /// <summary>
    /// Monster unit; LevelStatID selects its level stats, and DeathRegenMonster stays raw text.
    /// </summary>
    public class Data_UnitMonster : Data_UnitBase
    {
        /// <summary>
        /// LevelStatID
        /// </summary>
        public int LevelStatID;

        /// <summary>
        /// MonsterType
        /// </summary>
        public MonsterType MonsterType;

        /// <summary>
        /// Skin
        /// </summary>
        public string Skin;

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

        /// <summary>
        /// DeathRegenMonster
        /// </summary>
        public string DeathRegenMonster;
    }
}
