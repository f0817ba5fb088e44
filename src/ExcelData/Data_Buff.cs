namespace ExcelData
{
    /// <summary>
    /// One row per buff Id, keyed by Id; BuffStateID points at a Data_BuffState row, and
    /// SkillEffect holds the ids listed in the sheet's comma column.
    /// </summary>
    public class Data_Buff : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// BuffState
        /// </summary>
        public int BuffStateID;

        /// <summary>
        /// Beneficial
        /// </summary>
        public bool Beneficial;

        /// <summary>
        /// ImmunStates
        /// </summary>
        public string ImmunStates;

        /// <summary>
        /// ChangeModel
        /// </summary>
        public string ChangeModel;

        /// <summary>
        /// ChangeAnim
        /// </summary>
        public string ChangeAnim;

        /// <summary>
        /// ChangeModelScale
        /// </summary>
        public float ChangeModelScale;

        /// <summary>
        /// ChangeColor
        /// </summary>
        public string ChangeColor;

        /// <summary>
        /// 스킬에피소드
        /// </summary>
        public int[] SkillEffect;
    }
}
