/*
 * Computes battle numbers from unit stats: damage by type, healing, critical and dodge rolls, HP
 * regeneration, attack cooldown and move speed. Each method reads the stat table of the caster or
 * target, and the two rolls draw from the owning player's BattleRandom, so results depend on that
 * shared seeded generator. Every immunity check comes before any stat is read, so an immune target
 * always gets 0. The only shared state is the attack cooldown constant, cached from GameConstData
 * on first use.
 */
using UnityEngine;

using InGame;
using ExcelData;

public static class BattleFormula
{
    /// <summary>
    /// Filled on the first CalcAttackCoolTime call and reused afterwards, so later changes to the
    /// setting are not picked up.
    /// </summary>
    private static float? attackCoolConst = null;
    private static  float? moveSpeedMin = null;

	/***************Damage Methods******************/
    public static int CalcDamage(SkillBase skill, AUnitBattle hit, bool cri)
    {
        // The skill's damage type picks the formula, and the caster is the skill's own unit. A
        // type matching none of the three branches deals 0.
        if (skill._SkillData.DamageType == DamageType.Magical)
        {
            return CalcMagicalDamage(cri, skill._UnitBase, skill, hit);
        }
        else if (skill._SkillData.DamageType == DamageType.Physical)
        {
            return CalcPhysicalDamage(cri, skill._UnitBase, skill, hit);
        }
        else if (skill._SkillData.DamageType == DamageType.TrueDamage)
        {
            return CalcTrueDamage(cri, skill._UnitBase, skill, hit);
        }

        return 0;
    }

    /// <summary>
    /// Example: Damage 100, PSD 40, ARM 20 gives (100+40-10)/2 = 65, or 130 on a critical. High
    /// armour can bring it to 0, never below. The cast truncates toward zero.
    /// </summary>
    public static int CalcPhysicalDamage(bool cri, AUnit caster, SkillBase skill, AUnitBattle hit)
    {
        if (hit.Buff.IsImmunState(ImmunStateType.PhysicDamage)) { return 0; }

        float phy = caster.Stat[StatType.PSD];
        float arm = hit.Stat[StatType.ARM];
        float dmg = (skill._SkillStat.Damage + phy - arm / 2f) / 2f;

        if (cri)
        {
            dmg = dmg * 2f;
        }

        return Mathf.Max(0, (int)dmg);
    }

    /// <summary>
    /// Uses the same formula as the physical case, with MGD against MGR. Example: Damage 100, MGD
    /// 20, MGR 40 gives (100+20-20)/2 = 50, or 100 on a critical. The result is clamped at 0.
    /// </summary>
    public static int CalcMagicalDamage(bool cri, AUnit caster, SkillBase skill, AUnitBattle hit)
    {
        if (hit.Buff.IsImmunState(ImmunStateType.MagicDamage)) { return 0; }

        float mgd = caster.Stat[StatType.MGD];
        float arm = hit.Stat[StatType.MGR];
        float dmg = (skill._SkillStat.Damage + mgd - arm / 2f) / 2f;
        
        if (cri)
        {
            dmg = dmg * 2f;
        }

        return Mathf.Max(0, (int)dmg);
    }

    /// <summary>
    /// Ignores stats, critical and resistance. Only the matching immunity can change the result.
    /// </summary>
    public static int CalcTrueDamage(bool cri, AUnit caster, SkillBase skill, AUnitBattle hit)
    {
        if (hit.Buff.IsImmunState(ImmunStateType.TrueDamage)) { return 0; }

        return skill._SkillStat.Damage;
    }

    public static int CalcHpHeal(SkillBase skill, AUnitBattle hit)
    {
        if (hit.Buff.IsImmunState(ImmunStateType.Heal)) { return 0; }

        return skill._SkillStat.HpHeal;
    }

    public static bool CalcCritical(AUnit unit)
    {
        // The chance is a percentage compared with a roll in 0 to 100. Example: CRI 50 gives 2 + 2
        // = 4, so rolls below 4 are criticals. CRI 0 still leaves a 2 percent base.
        float cri = 2f + unit.Stat[StatType.CRI] / 25f;
        float ran = unit.RpgPlayer.BattleRandom.Range(0f, 100f);
        return cri > ran;
    }

    public static bool CalcAvoid(AUnit unit)
    {
        // Uses the same scheme as the critical roll, with ATTD divided by 11. Example: ATTD 22
        // gives a 4 percent dodge chance.
        float avoid = 2f + unit.Stat[StatType.ATTD] / 11f;
        float ran = unit.RpgPlayer.BattleRandom.Range(0f, 100f);
        return avoid > ran;
    }

    public static float CalcHPRegen(AUnit unit)
    {
        // Returns a fraction of max HP. Example: HPR 55 gives (5+1)/100 = 0.06, so HPMax 1000
        // regenerates 60.
        float formula = (5f + (unit.Stat[StatType.HPR] / 55f)) / 100f;
        float result = unit.HPMax * formula;
        return result;
    }

    public static float CalcAttackCoolTime(AUnit unit)
    {
        if (attackCoolConst == null) { attackCoolConst = GameConstData.Instance.InGameCommonSetting.Param_AttackCool; }
        // Example: with the constant at 20 and ACT 50, (20 - 2) / 10 = 1.8. No lower bound is
        // applied, so higher ACT keeps shrinking the value.
        var actval = (attackCoolConst.Value - (unit.Stat[StatType.ACT] / 25f)) / 10.0f;
        return actval;
    }

    public static float CalckMoveSpeed(AUnit unit)
    {
        // The base is 100, and MS shifts it by a tenth. Example: MS -50 gives 95. Only MS below
        // -1000 reaches the clamp at 0.
        float moveSpeed = 100f + (unit.Stat[StatType.MS] / 10f);
        moveSpeed = Mathf.Max(moveSpeed, 0f);
        return moveSpeed;
    }
}
