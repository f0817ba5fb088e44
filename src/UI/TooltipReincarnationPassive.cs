/*
 * Builds tooltip rows for one reincarnation passive skill of a hero. Stat finds the hero's
 * reincarnation record by hero ID and reincarnation step, picks one of three passive IDs by slot
 * type, and resolves the passive record. GetEnchantTooltip then lists a tooltip type for each stat
 * that the passive sets to a non-zero value. Calculate pairs each of those types with its value,
 * read back from a stat array filled from the same passive. Both steps apply the same count cap,
 * and nothing is cached, so every call reads the tables again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public static class TooltipReincarnationPassive
    {
        /// <summary>
        /// The result depends only on the table data for info.ID and rein; no other field of info
        /// is read. A positive count caps the number of rows, and zero or a negative count returns
        /// one row for every non-zero stat.
        /// </summary>
        public static List<TooltipData> Stat(NetCommon.HeroInfo info, int rein, ExcelData.ReincarnationPassiveType type, int count)
        {
            ExcelData.Data_ReincarnationHeroPassiveSkill passive= null;
            ExcelData.Data_ReincarnationHero heroData = ExcelData.DataManager.Data_ReincarnationHero
                .Find(
                    new ExcelData.TwoKey(info.ID, rein)
                );

            // Offensive reads PassiveSkill slot 0 and Defensive reads slot 1. Every other type
            // value falls through to slot 2, so an enum member added later also lands on slot 2
            // unless a branch is added here.
            if (type == ExcelData.ReincarnationPassiveType.Offensive)
            {
                passive= ExcelData.DataManager.Data_ReincarnationHeroPassiveSkill
                    .Find(
                        heroData.PassiveSkill[0]
                    );
            }
            else if (type == ExcelData.ReincarnationPassiveType.Defensive)
            {
                passive = ExcelData.DataManager.Data_ReincarnationHeroPassiveSkill
                    .Find(
                        heroData.PassiveSkill[1]
                    );
            }
            else
            {
                passive = ExcelData.DataManager.Data_ReincarnationHeroPassiveSkill
                    .Find(
                        heroData.PassiveSkill[2]
                    );
            }

            // The error is only logged; the method does not return early, and the passive is still
            // handed on to GetEnchantTooltip and Calculate.
            if (passive == null)
            {
                Debug.LogError(string.Format("환생 패시브 데이터 에러 히어로{0}, 환생{1}", info.ID, rein));
            }

            // The type list is built first and passed in, so Calculate reads values only for the
            // types GetEnchantTooltip picked, in StatType order.
            return Calculate(info, passive, count, GetEnchantTooltip(passive, count));
        }

        /// <summary>
        /// Each row gets only value1; value2 is not set here, because a passive has a single value
        /// per stat.
        /// </summary>
        private static List<TooltipData> Calculate(NetCommon.HeroInfo info, ExcelData.Data_ReincarnationHeroPassiveSkill dataPassive, int count, List<ExcelData.TooltipType> tooltipType)
        {
            // A new StatArray receives only this passive through Add, so the rows show the
            // passive's own contribution and not the hero's full stats.
            ExcelData.StatArray heroStat = new ExcelData.StatArray();
            heroStat.Add(dataPassive);

            List<TooltipData> list = new List<TooltipData>();

            for (int i = 0; i < tooltipType.Count; i++)
            {
                TooltipData data = new TooltipData();
                data.type = tooltipType[i];
                data.value1 = GetValue(heroStat, tooltipType[i]);
                list.Add(data);

                // When the same count was passed to GetEnchantTooltip, the list is already no
                // longer than count, so this break ends the loop exactly where the list would end
                // anyway.
                if (count > 0)
                {
                    if (list.Count >= count)
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// Maps StatType to TooltipType by enum name. For example, a passive with only POWER and HP
        /// non-zero gives both types in StatType order. With count 1 it gives only the one with the
        /// lower StatType value.
        /// </summary>
        private static List<ExcelData.TooltipType> GetEnchantTooltip(ExcelData.Data_ReincarnationHeroPassiveSkill dataPassive, int count)
        {
            List<ExcelData.TooltipType> list = new List<ExcelData.TooltipType>();
            ExcelData.StatArray stat = new ExcelData.StatArray();
            stat.Reset(dataPassive);

            // Scans StatType values 0 through 21 only. A stat with an enum value of 22 or higher
            // is never listed, even if the passive sets it.
            for (int i = 0, max = 22; i < max; i++)
            {
                ExcelData.StatType type = (ExcelData.StatType)i;
                if (stat[type] != 0.0f)
                {
                    // Enum.Parse matches by member name, so every StatType in the scanned range
                    // that can be non-zero needs a TooltipType member with exactly the same name,
                    // or Parse throws ArgumentException.
                    list.Add((ExcelData.TooltipType)System.Enum.Parse(typeof(ExcelData.TooltipType), type.ToString()));
                    if (count > 0)
                    {
                        if (list.Count >= count)
                            break;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Follows Data_UnitHero.Tooltip into the tooltip table and converts that entry's
        /// TooltipList into tooltip types through Tooltip.GetTooltipTypeList.
        /// </summary>
        private static List<ExcelData.TooltipType> GetHeroTooltip(int id)
        {
            ExcelData.Data_UnitHero dataHero = ExcelData.DataManager.Data_UnitHero.Find(id);
            ExcelData.Data_Tooltip dataTooltip = ExcelData.DataManager.Data_Tooltip.Find(dataHero.Tooltip);
            return Tooltip.GetTooltipTypeList(dataTooltip.TooltipList);
        }

        /// <summary>
        /// Stat-type tooltips return the raw stat value, and BattlePower returns the battle power
        /// calculated from the whole array. Any other type returns 0, because value starts at 0 and
        /// there is no default case.
        /// </summary>
        private static float GetValue(ExcelData.StatArray heroStat, ExcelData.TooltipType type)
        {
            float value = 0.0f;

            switch (type)
            {
                case ExcelData.TooltipType.BattlePower:
                    value = NetCommon.Stat.CalcBattlePower(heroStat);
                    break;
                case ExcelData.TooltipType.GRO_SPEED:
                    value = heroStat[ExcelData.StatType.GRO_SPEED];
                    break;
                case ExcelData.TooltipType.GRO_POWER:
                    value = heroStat[ExcelData.StatType.GRO_POWER];
                    break;
                case ExcelData.TooltipType.GRO_DEFENCE:
                    value = heroStat[ExcelData.StatType.GRO_DEFENCE];
                    break;
                case ExcelData.TooltipType.GRO_LUCK:
                    value = heroStat[ExcelData.StatType.GRO_LUCK];
                    break;
                case ExcelData.TooltipType.GRO_MAGIC:
                    value = heroStat[ExcelData.StatType.GRO_MAGIC];
                    break;


                case ExcelData.TooltipType.SPEED:
                    value = heroStat[ExcelData.StatType.SPEED];
                    break;
                case ExcelData.TooltipType.POWER:
                    value = heroStat[ExcelData.StatType.POWER];
                    break;
                case ExcelData.TooltipType.DEFENCE:
                    value = heroStat[ExcelData.StatType.DEFENCE];
                    break;
                case ExcelData.TooltipType.LUCK:
                    value = heroStat[ExcelData.StatType.LUCK];
                    break;
                case ExcelData.TooltipType.MAGIC:
                    value = heroStat[ExcelData.StatType.MAGIC];
                    break;
                case ExcelData.TooltipType.PSD:
                    value = heroStat[ExcelData.StatType.PSD];
                    break;
                case ExcelData.TooltipType.ARM:
                    value = heroStat[ExcelData.StatType.ARM];
                    break;
                case ExcelData.TooltipType.MGD:
                    value = heroStat[ExcelData.StatType.MGD];
                    break;
                case ExcelData.TooltipType.MGR:
                    value = heroStat[ExcelData.StatType.MGR];
                    break;

                case ExcelData.TooltipType.HP:
                    value = heroStat[ExcelData.StatType.HP];
                    break;
                case ExcelData.TooltipType.CRI:
                    value = heroStat[ExcelData.StatType.CRI];
                    break;
                case ExcelData.TooltipType.HPR:
                    value = heroStat[ExcelData.StatType.HPR];
                    break;
                case ExcelData.TooltipType.ATTD:
                    value = heroStat[ExcelData.StatType.ATTD];
                    break;
                case ExcelData.TooltipType.ACT:
                    value = heroStat[ExcelData.StatType.ACT];
                    break;
                case ExcelData.TooltipType.MS:
                    value = heroStat[ExcelData.StatType.MS];
                    break;
                case ExcelData.TooltipType.IDR:
                    value = heroStat[ExcelData.StatType.IDR];
                    break;
                case ExcelData.TooltipType.RGT:
                    value = heroStat[ExcelData.StatType.RGT];
                    break;

                // These skill and status-effect types have no matching StatType, so their rows
                // read as 0.
                case ExcelData.TooltipType.Damage:
                case ExcelData.TooltipType.Cooltime:
                case ExcelData.TooltipType.HpHeal:
                case ExcelData.TooltipType.CooltimeReduce:
                case ExcelData.TooltipType.Restraint:
                case ExcelData.TooltipType.Stun:
                case ExcelData.TooltipType.AirBorne:
                case ExcelData.TooltipType.Silence:
                case ExcelData.TooltipType.BossAurora:
                case ExcelData.TooltipType.PhysicImmune:
                case ExcelData.TooltipType.MagicImmune:
                case ExcelData.TooltipType.Invincible:
                case ExcelData.TooltipType.Confuse:
                case ExcelData.TooltipType.Terror:
                case ExcelData.TooltipType.Provoke:
                    value = 0;
                    break;
            }


            return value;
        }
    }
}
