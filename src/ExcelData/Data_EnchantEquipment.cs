namespace ExcelData
{
    /// <summary>
    /// 인첸트(강화) - 장비
    /// </summary>
    public class Data_EnchantEquipment : Data_EnchantBase
    {
        /// <summary>
        /// Count
        /// </summary>
        public int Count;

        /// <summary>
        /// ItemId
        /// </summary>
        public int[] ItemId;

        /// <summary>
        /// ItemCount
        /// </summary>
        public int[] ItemCount;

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
