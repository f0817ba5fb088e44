namespace ExcelData
{
    /// <summary>
    /// Adds research cost and time columns on top of the active skill level data.
    /// </summary>
    public class Data_LvStatTacticSkill : Data_LvStatActiveSkill
    {
        /// <summary>
        /// ResearchTime
        /// </summary>
        public int ResearchTime;

        /// <summary>
        /// Research_CompleteRuby
        /// </summary>
        public int Research_CompleteRuby;

        /// <summary>
        /// Research_ByFragment
        /// </summary>
        public int Research_ByFragment;
    }
}
