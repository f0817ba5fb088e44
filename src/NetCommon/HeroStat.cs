/*
 * Builds a hero's total stats from data tables and derives battle power, max HP and regen time
 * from them. The main GetHeroStat overload adds, in order: level stats, passive skills' buff
 * stats, the reincarnation row and its passives, equipment enchant rows, rune stats with line
 * bonus, and a bonus for deck 2. It can then let StatCalculator.Make finish the result. The other
 * overloads only unpack HeroInfo or EquipInfo into its arguments. HeroRegenTime sums only level
 * and reincarnation stats.
 */
using System;
using System.Collections.Generic;
using ExcelData;

namespace NetCommon
{
    public class HeroStat : Stat
    {
        // 영웅에 착용한 장비 데이타 가져오기
        public static Data_EnchantEquipment[] GetHeroEquipmentsData(EquipInfo[] equipments)
        {
            // A null array yields null, which GetHeroStat accepts as no equipment.
            if (equipments == null)
            {
                return null;
            }

            var equipArr = new List<Data_EnchantEquipment>();
            for (int i = 0; i < equipments.Length; i++)
            {
                if (equipments[i] == null)
                    continue;

                // A lookup that finds no row adds null here, and GetHeroStat skips such entries.
                equipArr.Add(DataManager.Data_EnchantEquipment.Find(new TwoKey(equipments[i].ID, equipments[i].EnchantGrade)));
            }

            return equipArr.ToArray();
        }

        public static StatArray GetHeroStat(HeroInfo info, Item_InfoList runes, bool makeResult)
        {
            // Uses the hero's own equipped items; the next overload lets a caller pass another
            // equipment set.
            return GetHeroStat(info, info.EquipInfoList.ToArray(), runes, makeResult);
        }

        public static StatArray GetHeroStat(HeroInfo info, EquipInfo[] equipments, Item_InfoList runes, bool makeResult)
        {
            return GetHeroStat(info.ID, info.LV, info.Reincarnation, info.ReincarnationPassiveSkill.ToArray(), GetHeroEquipmentsData(equipments),
                info.RuneSNList, runes, makeResult);
        }

        /// <summary>
        /// Returns an empty StatArray if the hero or its level row is missing. heroEquipPassive
        /// must be non-null, and runeSnList must hold nine entries because the line bonus reads
        /// indices 0–8. equipmentData may be null.
        /// </summary>
        public static StatArray GetHeroStat(int heroID, int heroLV, int heroRein, int[] heroEquipPassive, Data_EnchantEquipment[] equipmentData, long[] runeSnList, Item_InfoList runes, bool makeResult)
        {
            var result = new StatArray();

            var heroData = DataManager.Data_UnitHero.Find(heroID);
            if (heroData == null)
            {
                return result;
            }

            var lvStat = LvStatCalculator.Data_LvStatUnit(heroID, heroLV);
            if (lvStat == null)
            {
                return result;
            }
            result.Add(lvStat);

            // Only UnitPassive skills count. Each one adds the stats of every positive buff ID in
            // its level row, each buff at its own level.
            for (int i = 0; i < heroData.Skill.Length; i++)
            {
                int skillIndex = heroData.Skill[i];
                if (skillIndex <= 0)
                    continue;
                var skillData = DataManager.GetSkill<Data_SkillUnit>(skillIndex);
                if (skillData == null)
                    continue;
                if (skillData.UnitSkillType != UnitSkillType.UnitPassive)
                    continue;
                // 레벨 제한으로 스킬 적용 안되는 경우
                if (skillData.LimitLv > 0 && skillData.LimitLv > heroLV)
                    continue;

                // Reached only when LimitLv is 0 or at most heroLV. For example, LimitLv 30 is
                // skipped at level 25 and applied at level 30.
                var skillStat = LvStatCalculator.Data_LvStatUnitSkill(skillData.Id, heroLV);
                if (skillStat == null)
                    continue;

                for (int j = 0; j < skillStat.BuffId.Length; j++)
                {
                    int buffIndex = skillStat.BuffId[j];
                    if (buffIndex <= 0)
                        continue;

                    // BuffLv is read at the same index as BuffId.
                    var buffStat = LvStatCalculator.Data_LvStatBuff(buffIndex, skillStat.BuffLv[j]);
                    if (buffStat == null)
                        continue;

                    result.Add(buffStat);
                }
            }

            var reinData = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroID, heroRein));
            if (reinData != null)
            {
                result.Add(reinData);
            }

            // Each passive ID adds its row if one exists, so a repeated ID adds the row again.
            for (int i = 0; i < heroEquipPassive.Length; i++)
            {
                var reinPassive = DataManager.Data_ReincarnationHeroPassiveSkill.Find(heroEquipPassive[i]);
                if (reinPassive != null)
                {
                    result.Add(reinPassive);
                }
            }


            if (equipmentData != null)
            {
                for (int i = 0; i < equipmentData.Length; i++)
                {
                    if (equipmentData[i] == null)
                        continue;
                    result.Add(equipmentData[i]);
                }
            }

            // The line bonus is included, so the rune part is already scaled before Make runs.
            result.Add(AwakenRuneStat.GetStat(runeSnList, runes, true));

            var deckInfo = NetDataContainer.GetDeckInfoByHeroID(heroID);
            // Only a hero whose deck has ID 2 gets Data_DeckUnlock row 2; other decks, or no deck,
            // add nothing.
            if (deckInfo != null && deckInfo.ID == 2) // 2번 덱 고정
            {
                var bonusData = DataManager.Data_DeckUnlock.Find(2);
                result.Add(bonusData);
            }

            // With makeResult false, the caller gets the raw sum before StatCalculator.Make;
            // battle power and max HP always request the made result.
            if (makeResult)
            {
                StatCalculator.Make(ref result, heroLV, heroData.Job);
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// 전투력
        /// </summary>
        public static int HeroBattlePower(int heroID, int heroLV, int heroRein, int[] heroEquipPassive, EquipInfo[] equipments, 
                                          long[] runeSnList, Item_InfoList runes)
        {
            return HeroBattlePower(heroID, heroLV, heroRein, heroEquipPassive, GetHeroEquipmentsData(equipments), runeSnList, runes);
        }

        public static int HeroBattlePower(int heroID, int heroLV, int heroRein, int[] heroEquipPassive, Data_EnchantEquipment[] equipmentData, 
                                          long[] runeSnList, Item_InfoList runes)
        {
            var result = GetHeroStat(heroID, heroLV, heroRein, heroEquipPassive, equipmentData, runeSnList, runes, true);
            return CalcBattlePower(result);
        }

        public static int HeroMaxHP(HeroInfo heroInfo)
        {
            // Runes are looked up in the current user's item list.
            return HeroMaxHP(heroInfo.ID, heroInfo.LV, heroInfo.Reincarnation, heroInfo.ReincarnationPassiveSkill.ToArray(), heroInfo.EquipInfoList.ToArray(),
                heroInfo.RuneSNList, NetDataContainer.UserInfo.Item_InfoList);
        }

        public static int HeroMaxHP(int heroID, int heroLV, int heroRein, int[] heroEquipPassive, EquipInfo[] equipments, long[] runeSnList, Item_InfoList runes)
        {
            return HeroMaxHP(heroID, heroLV, heroRein, heroEquipPassive, GetHeroEquipmentsData(equipments), runeSnList, runes);
        }

        public static int HeroMaxHP(int heroID, int heroLV, int heroRein, int[] heroEquipPassive, Data_EnchantEquipment[] equipmentData, long[] runeSnList, Item_InfoList runes)
        {
            var result = GetHeroStat(heroID, heroLV, heroRein, heroEquipPassive, equipmentData, runeSnList, runes, true);
            return CalcMaxHP(result);
        }

        /// <summary>
        /// Leaves out skills, equipment, runes and the deck bonus, and skips Make. Returns 0 when
        /// the hero or level row is missing.
        /// </summary>
        public static int HeroRegenTime(int id, int lv, int heroRein)
        {
            var result = new StatArray();

            var heroData = DataManager.Data_UnitHero.Find(id);
            if (heroData == null)
            {
                return 0;
            }

            var lvStat = LvStatCalculator.Data_LvStatUnit(id, lv);
            if (lvStat == null)
            {
                return 0;
            }
            result.Add(lvStat);

            var reinData = DataManager.Data_ReincarnationHero.Find(new TwoKey(id, heroRein));
            if (reinData != null)
            {
                result.Add(reinData);
            }

            // Math.Round rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
            return (int)Math.Round(result[StatType.RGT]);
        }
    }
}
