namespace ExcelData
{
    /// <summary>
    /// Keyed by hero Id and Reincarnation_Count, so each reincarnation step of a hero has its own
    /// row. DurationSec is in seconds, LevelMin to LevelMax is the level range for the step, and
    /// PassiveSkill lists the Data_ReincarnationHeroPassiveSkill ids that apply. The stat columns
    /// follow the same set used by the other stat tables.
    /// </summary>
    public class Data_ReincarnationHero : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Reincarnation_Count
        /// </summary>
        [PrimaryKey]
        public int Reincarnation_Count;

        /// <summary>
        /// Complete_PriceRuby
        /// </summary>
        public int Complete_PriceRuby;

        /// <summary>
        /// Direct_PriceRuby
        /// </summary>
        public int Direct_PriceRuby;

        /// <summary>
        /// 초 단위
        /// </summary>
        public int DurationSec;

        /// <summary>
        /// 강화 최소 레벨
        /// </summary>
        public int LevelMin;

        /// <summary>
        /// 강화 최대 레벨
        /// </summary>
        public int LevelMax;

        /// <summary>
        /// LvUpPriceTable
        /// </summary>
        public int LvUpPriceTable;

        /// <summary>
        /// PassiveSkill
        /// </summary>
        public int[] PassiveSkill;

        /// <summary>
        /// 성장형 속도
        /// </summary>
        public float GRO_SPEED;

        /// <summary>
        /// 성장형 공격력
        /// </summary>
        public float GRO_POWER;

        /// <summary>
        /// 성장형 방어력
        /// </summary>
        public float GRO_DEFENCE;

        /// <summary>
        /// 성장형 운
        /// </summary>
        public float GRO_LUCK;

        /// <summary>
        /// 성장형 마력
        /// </summary>
        public float GRO_MAGIC;

        /// <summary>
        /// 속도
        /// </summary>
        public float SPEED;

        /// <summary>
        /// 공격력
        /// </summary>
        public float POWER;

        /// <summary>
        /// 방어력
        /// </summary>
        public float DEFENCE;

        /// <summary>
        /// 운
        /// </summary>
        public float LUCK;

        /// <summary>
        /// 마력
        /// </summary>
        public float MAGIC;

        /// <summary>
        /// PSD
        /// </summary>
        public float PSD;

        /// <summary>
        /// ARM
        /// </summary>
        public float ARM;

        /// <summary>
        /// MGD
        /// </summary>
        public float MGD;

        /// <summary>
        /// MGR
        /// </summary>
        public float MGR;

        /// <summary>
        /// HP
        /// </summary>
        public float HP;

        /// <summary>
        /// CRI
        /// </summary>
        public float CRI;

        /// <summary>
        /// HPR
        /// </summary>
        public float HPR;

        /// <summary>
        /// ATTD
        /// </summary>
        public float ATTD;

        /// <summary>
        /// ACT
        /// </summary>
        public float ACT;

        /// <summary>
        /// MS
        /// </summary>
        public float MS;

        /// <summary>
        /// RGT
        /// </summary>
        public float RGT;

        /// <summary>
        /// IDR
        /// </summary>
        public float IDR;
    }
}
