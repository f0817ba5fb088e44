namespace ExcelData
{
    /// <summary>
    /// Per-level buff values, keyed by Id and Lv through the base; Tick and TickSkill settings
    /// drive the repeated effect, and EndSkill fires when the buff ends.
    /// </summary>
    public class Data_LvStatBuff : Data_LvStatBase
    {
        /// <summary>
        /// Duration
        /// </summary>
        public float Duration;

        /// <summary>
        /// Tick
        /// </summary>
        public float Tick;

        /// <summary>
        /// TickSkillId
        /// </summary>
        public int TickSkillId;

        /// <summary>
        /// TickSkillLv
        /// </summary>
        public int TickSkillLv;

        /// <summary>
        /// EndSkillId
        /// </summary>
        public int EndSkillId;

        /// <summary>
        /// EndSkillLv
        /// </summary>
        public int EndSkillLv;

        /// <summary>
        /// 보호막
        /// </summary>
        public int Shield;

        /// <summary>
        /// 보호막 %
        /// </summary>
        public float ShieldPercentage;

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
        /// Hides the base Set through new, so the static type picks which fields get copied. Every
        /// field is copied member by member; a new column needs a line here too, or it will be left
        /// out of the copy.
        /// </summary>
        public new void Set(Data_LvStatBuff data)
        {
            base.Set(data);

            Duration = data.Duration;
            Tick = data.Tick;
            TickSkillId = data.TickSkillId;
            TickSkillLv = data.TickSkillLv;
            EndSkillId = data.EndSkillId;
            EndSkillLv = data.EndSkillLv;
            Shield = data.Shield;
            ShieldPercentage = data.ShieldPercentage;
            GRO_SPEED = data.GRO_SPEED;
            GRO_POWER = data.GRO_POWER;
            GRO_DEFENCE = data.GRO_DEFENCE;
            GRO_LUCK = data.GRO_LUCK;
            GRO_MAGIC = data.GRO_MAGIC;
            SPEED = data.SPEED;
            POWER = data.POWER;
            DEFENCE = data.DEFENCE;
            LUCK = data.LUCK;
            MAGIC = data.MAGIC;
            PSD = data.PSD;
            ARM = data.ARM;
            MGD = data.MGD;
            MGR = data.MGR;
            HP = data.HP;
            CRI = data.CRI;
            HPR = data.HPR;
            ATTD = data.ATTD;
            ACT = data.ACT;
            MS = data.MS;
            RGT = data.RGT;
            IDR = data.IDR;
        }
    }
}
