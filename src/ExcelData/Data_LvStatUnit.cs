namespace ExcelData
{
    /// <summary>
    /// Per-level unit stats with the same stat column set as the other stat tables, plus
    /// LimitEquipEnchantAll.
    /// </summary>
    public class Data_LvStatUnit : Data_LvStatBase
    {
        /// <summary>
        /// LimitEquipEnchantAll
        /// </summary>
        public int LimitEquipEnchantAll;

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

        /// <summary>
        /// Null until ParseStat runs, so callers must parse before they read it.
        /// </summary>
        public StatArray Stat
        {
            get;
            private set;
        }

        /// <summary>
        /// Makes a fresh StatArray filled from this row, replacing any earlier one.
        /// </summary>
        public void ParseStat()
        {
            Stat = new StatArray();
            Stat.Reset(this);
        }
    }
}
