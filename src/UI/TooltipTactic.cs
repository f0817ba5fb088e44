/*
 * Builds tooltip rows for a tactic skill by comparing the skill's ability at one level with its
 * ability at another. Stat compares the current level with itself, and LevelUp compares it with
 * the next level. Both go through Calculate, using the type list from the skill's tooltip table
 * entry. Calculate reads both abilities through TacticStat.GetAbility, drops the status-effect
 * types that GetDisplayValue hides, drops every row that is zero at both levels, and stops at
 * count kept rows when count is positive.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
    public static class TooltipTactic
    {
        /// <summary>
        /// value1 and value2 come from the same level, so both columns show the same numbers. count
        /// has no default here; zero or a negative count lists every visible row.
        /// </summary>
        public static System.Collections.Generic.List<TooltipData> Stat(NetCommon.TacticInfo info, int count)
        {
            return Calculate(info, count, info.LV, info.LV, GetTooltip(info.ID));
        }
        /// <summary>
        /// value1 is the current level and value2 the next. For example, Damage of 100 at level 3
        /// and 120 at level 4 gives one row with value1 100 and value2 120. The default count of -1
        /// lists every visible row.
        /// </summary>
        public static System.Collections.Generic.List<TooltipData> LevelUp(NetCommon.TacticInfo info, int count = -1)
        {
            return Calculate(info, count, info.LV, info.LV+1, GetTooltip(info.ID));
        }

        /// <summary>
        /// Rows keep the order of tooltipType. A row is kept only when its type is visible and at
        /// least one level is non-zero: Cooltime of 0 at both levels is skipped, while 0 at lv1 and
        /// 5 at lv2 is kept.
        /// </summary>
        private static System.Collections.Generic.List<TooltipData> Calculate(NetCommon.TacticInfo info, int count, int lv1, int lv2, System.Collections.Generic.List<TooltipType> tooltipType)
        {
            NetCommon.TacticStat.SkillAbility skill1 = NetCommon.TacticStat.GetAbility(info.ID, lv1);
            NetCommon.TacticStat.SkillAbility skill2 = NetCommon.TacticStat.GetAbility(info.ID, lv2);


            System.Collections.Generic.List<TooltipData> list = new System.Collections.Generic.List<TooltipData>();
            for (int i = 0; i < tooltipType.Count; i++)
            {
                TooltipData data = new TooltipData();
                data.type = tooltipType[i];
                data.displayValue = GetDisplayValue(tooltipType[i]);
                data.value1 = GetValue(skill1, tooltipType[i]);
                data.value2 = GetValue(skill2, tooltipType[i]);
                if (data.displayValue == false)
                    continue;

                if (data.value1 == 0 && data.value2 == 0)
                    continue;
                
                list.Add(data);
                

                // The cap counts only kept rows, so skipped rows do not use up count.
                if (count > 0)
                {
                    if (list.Count >= count)
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// Follows the skill's Tooltip ID into the tooltip table and converts its TooltipList
        /// through Tooltip.GetTooltipTypeList.
        /// </summary>
        private static System.Collections.Generic.List<TooltipType> GetTooltip(int id)
        {
            Data_SkillTactic data = DataManager.Data_SkillTactic.Find(id);
            Data_Tooltip dataTooltip = DataManager.Data_Tooltip.Find(data.Tooltip);
            return Tooltip.GetTooltipTypeList(dataTooltip.TooltipList);
        }

        /// <summary>
        /// Damage, Cooltime, HpHeal and CooltimeReduce read the ability's fields. Each
        /// status-effect type gives 1 if buffState holds the matching BuffStateType and 0 if not.
        /// BattlePower, the hero stat types and any unlisted type give 0, so Calculate's zero
        /// filter always drops their rows.
        /// </summary>
        private static float GetValue(NetCommon.TacticStat.SkillAbility skill, TooltipType type)
        {
            float value = 0f;

            switch (type)
            {
                case TooltipType.BattlePower:	value = 0; break;
                case TooltipType.PSD:			value = 0; break;
                case TooltipType.ARM:			value = 0; break;
                case TooltipType.MGD:			value = 0; break;
                case TooltipType.MGR:			value = 0; break;
                case TooltipType.HP:			value = 0; break;
                case TooltipType.CRI:			value = 0; break;
                case TooltipType.HPR:			value = 0; break;
                case TooltipType.ATTD:			value = 0; break;
                case TooltipType.ACT:			value = 0; break;
                case TooltipType.MS:			value = 0; break;
                case TooltipType.RGT:			value = 0; break;
                case TooltipType.Damage:		value = skill.damage; break;
                case TooltipType.Cooltime:		value = skill.cooltime; break;
                case TooltipType.HpHeal:		value = skill.heal; break;
                case TooltipType.CooltimeReduce:value = skill.cooltimeReduce; break;
                case TooltipType.Restraint:		value = skill.buffState.Contains(BuffStateType.Restraint) ? 1 : 0; break;
                case TooltipType.Stun:			value = skill.buffState.Contains(BuffStateType.Stun) ? 1 : 0; break;
                case TooltipType.AirBorne:		value = skill.buffState.Contains(BuffStateType.AirBorne) ? 1 : 0; break;
                case TooltipType.Silence:		value = skill.buffState.Contains(BuffStateType.Silence) ? 1 : 0; break;
                case TooltipType.BossAurora:	value = skill.buffState.Contains(BuffStateType.BossAurora) ? 1 : 0; break;
                case TooltipType.PhysicImmune:	value = skill.buffState.Contains(BuffStateType.PhysicImmune) ? 1 : 0; break;
                case TooltipType.MagicImmune:	value = skill.buffState.Contains(BuffStateType.MagicImmune) ? 1 : 0; break;
                case TooltipType.Invincible:	value = skill.buffState.Contains(BuffStateType.Invincible) ? 1 : 0; break;
                case TooltipType.Confuse:		value = skill.buffState.Contains(BuffStateType.Confuse) ? 1 : 0; break;
                case TooltipType.Terror:		value = skill.buffState.Contains(BuffStateType.Terror) ? 1 : 0; break;
                case TooltipType.Provoke:		value = skill.buffState.Contains(BuffStateType.Provoke) ? 1 : 0; break;
			}

            return value;
        }
        /// <summary>
        /// Returns false only for the status-effect types; every other type is shown, including
        /// types not listed. So the 1 or 0 that GetValue computes for a status effect never reaches
        /// the list.
        /// </summary>
        private static bool GetDisplayValue(TooltipType type)
        {
            switch (type)
            {
                case TooltipType.BattlePower:	return true;
                case TooltipType.PSD:			return true;
                case TooltipType.ARM:			return true;
                case TooltipType.MGD:			return true;
                case TooltipType.MGR:			return true;
                case TooltipType.HP:			return true;
                case TooltipType.CRI:			return true;
                case TooltipType.HPR:			return true;
                case TooltipType.ATTD:			return true;
                case TooltipType.ACT:			return true;
                case TooltipType.MS:			return true;
                case TooltipType.RGT:			return true;
                case TooltipType.Damage:	return true;
                case TooltipType.Cooltime:		return true;
                case TooltipType.HpHeal:		return true;
                case TooltipType.CooltimeReduce: return true;
                case TooltipType.Restraint:	return false;
                case TooltipType.Stun:			return false;
                case TooltipType.AirBorne:		return false;
                case TooltipType.Silence:		return false;
                case TooltipType.BossAurora:	return false;
                case TooltipType.PhysicImmune:	return false;
                case TooltipType.MagicImmune:	return false;
                case TooltipType.Invincible:	return false;
                case TooltipType.Confuse:		return false;
                case TooltipType.Terror:	return false;
                case TooltipType.Provoke:		return false;
                default:		return true;
            }
        }
    }
}
