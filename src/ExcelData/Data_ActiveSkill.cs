using UnityEngine;

namespace ExcelData
{
    /// <summary>
    /// 액티브 스킬(유닛스킬, 티텍틱스킬) 공통
    /// </summary>
    public class Data_ActiveSkill : Data_SkillBase
    {
        /// <summary>
        /// DamageType
        /// </summary>
        public DamageType DamageType;

        /// <summary>
        /// 넉백 수치
        /// </summary>
        public float Knockback;

        /// <summary>
        /// 넉백 시 방향
        /// </summary>
        public KnockbackDirectionType KnockbackDirection;

        /// <summary>
        /// ProjectileID
        /// </summary>
        public int ProjectileID;

        /// <summary>
        /// ShotDelay
        /// 발사 딜레이
        /// </summary>
        public float ShotDelay;

        /// <summary>
        /// ComboSkillId
        /// </summary>
        public int ComboSkillId;

        /// <summary>
        /// ComboSkillLv
        /// </summary>
        public int ComboSkillLv;

        /// <summary>
        /// 콤보 스킬 사용 딜레이
        /// </summary>
        public float ComboSkillDelay;

        /// <summary>
        /// 추가 데미지 스킬
        /// (SkillID,SkillLv,DamageAbs,DamagePer) {Param:[SkillID:int, SkilLv:int, DamageAbs:float, DamagePer:float] { A:A*1 + S%, B:A*1 + S%}... } 
        /// </summary>
        public string AddDamageSkills;

        /// <summary>
        /// 콤마 구분 - HitEffect
        /// </summary>
        public int[] HitEffect;

        /// <summary>
        /// HitTextEffect
        /// </summary>
        public int HitTextEffect;

        /// <summary>
        /// UseScreenOverlay
        /// </summary>
        public bool UseScreenOverlay;

        /// <summary>
        /// CameraShakeEffectId
        /// </summary>
        public string CameraShakeEffectId;

        /// <summary>
        /// SoundEffect_Shoot
        /// </summary>
        public int SoundEffect_Shoot;

        /// <summary>
        /// SoundEffect_Hit
        /// </summary>
        public int SoundEffect_Hit;

        /// <summary>
        /// SoundEffect_HitCritical
        /// </summary>
        public int SoundEffect_HitCritical;
    }
}
