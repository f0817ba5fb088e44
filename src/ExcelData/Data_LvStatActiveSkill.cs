namespace ExcelData
{
    /// <summary>
    /// 유닛/티텍틱 스킬 공통
    /// </summary>
    public class Data_LvStatActiveSkill : Data_LvStatBase
    {
        /// <summary>
        /// Damage
        /// </summary>
        public int Damage;

        /// <summary>
        /// HpHeal
        /// </summary>
        public int HpHeal;

        /// <summary>
        /// 시작 쿨 타임
        /// </summary>
        public float StartCoolTime;

        /// <summary>
        /// CoolTime
        /// </summary>
        public float CoolTime;

        /// <summary>
        /// 버프 아이디
        /// </summary>
        public int[] BuffId;

        /// <summary>
        /// 버프 레벨
        /// </summary>
        public int[] BuffLv;

        /// <summary>
        /// Hides the base Set; calling it through a Data_LvStatBase reference runs only the base
        /// copy. The buff arrays are shared by reference.
        /// </summary>
        public new void Set(Data_LvStatActiveSkill data)
        {
            base.Set(data);

            Damage = data.Damage;
            HpHeal = data.HpHeal;
            StartCoolTime = data.StartCoolTime;
            CoolTime = data.CoolTime;
            BuffId = data.BuffId;
            BuffLv = data.BuffLv;
        }
    }
}
