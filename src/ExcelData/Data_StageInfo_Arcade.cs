namespace ExcelData
{
    /// <summary>
    /// Arcade stage extras: monster HP scale, a cap on monsters, and a regen interval.
    /// </summary>
    public class Data_StageInfo_Arcade : Data_StageInfoBase
    {
        /// <summary>
        /// MonsterHpScale
        /// </summary>
        public float MonsterHpScale;

        /// <summary>
        /// MaxMonster
        /// </summary>
        public int MaxMonster;

        /// <summary>
        /// 몬스터 리젠 틱
        /// </summary>
        public float RegenTick;

        /// <summary>
        /// 에어본 ID
        /// </summary>
        public string AirBorneID;
    }
}
