/*
 * Summarises a tactic skill at a given level as a SkillAbility: damage, heal and cooldown from its
 * level row, plus the distinct buff state types its buffs apply. A missing tactic row or level row
 * yields a SkillAbility with default values.
 */
using System;
using System.Collections.Generic;
using ExcelData;

namespace NetCommon
{
    public class TacticStat : Stat
    {
        public class SkillAbility
        {
            /// <summary>
            /// Set semantics keep each state type once, even when several buffs share it.
            /// </summary>
            public HashSet<BuffStateType> buffState = new HashSet<BuffStateType>();
            public int damage = 0;
            public int heal = 0;
            public float cooltime = 0;
            public float cooltimeReduce = 0;
        }

        public static SkillAbility GetAbility(TacticInfo info)
        {
            return GetAbility(info.ID, info.LV);
        }

        public static SkillAbility GetAbility(int id, int lv)
        {
            var result = new SkillAbility();

            var tacData = DataManager.Data_SkillTactic.Find(id);
            if (tacData == null)
            {
                return result;
            }

            var lvStat = LvStatCalculator.Data_LvStatTacticSkill(id, lv);
            if (lvStat == null)
            {
                return result;
            }

            result.damage = lvStat.Damage;
            result.heal = lvStat.HpHeal;
            result.cooltime = lvStat.CoolTime;

            // Skips buff IDs of zero or below, missing buff or state rows, a BuffStateID of zero
            // or below, and None state entries.
            for (int i = 0; i < lvStat.BuffId.Length; i++)
            {
                if (lvStat.BuffId[i] <= 0)
                    continue;
                var buffData = DataManager.Data_Buff.Find(lvStat.BuffId[i]);
                if (buffData == null)
                    continue;
                if (buffData.BuffStateID <= 0)
                    continue;
                var buffState = DataManager.Data_BuffState.Find(buffData.BuffStateID);
                if (buffState == null)
                    continue;

                for (int j = 0; j < buffState.StateType.Length; j++)
                {
                    if (buffState.StateType[j] == BuffStateType.None)
                        continue;

                    if (result.buffState.Contains(buffState.StateType[j]))
                        continue;

                    result.buffState.Add(buffState.StateType[j]);
                }
            }
            return result;
        }
    }
}
