namespace ExcelData
{
    /// <summary>
    /// Common skill columns; Tooltip is an id, not text.
    /// </summary>
    public class Data_SkillBase : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// LimitLv
        /// </summary>
        public int LimitLv;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// Tooltip
        /// </summary>
        public int Tooltip;

        /// <summary>
        /// SkillType
        /// </summary>
        public SkillType SkillType;
    }
}
