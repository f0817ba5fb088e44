/*
 * Looks up stat rows by (id, level) for buffs, units, tactic skills, unit skills and misc active
 * skills. Levels missing from the tables are filled in by linear interpolation between anchor
 * rows. Each lookup first tries the exact (id, lv) row in its DataManager table, then its own
 * static cache. Only after both miss does it find the rows at the surrounding anchor levels
 * (multiples of 10, or of 5 for tactic skills), build a new row with the matching Calculate
 * overload, and cache it under (id, lv). PregenerateAll walks four of the tables and calls the
 * lookups for every level of AutoFill rows, so later calls hit the cache. The To_ methods hand out
 * copies of the caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExcelData;

namespace ExcelData
{
    //                  id   lv    stats
    public static class LvStatCalculator
    {
        /// <summary>
        /// Caches of interpolated rows keyed by (id, lv). Only computed rows are stored, because
        /// rows found directly in a table are returned before the cache is checked. A hit returns
        /// the same instance every time, so a change a caller makes to it is seen by every later
        /// caller.
        /// </summary>
        static Dictionary<KeyValuePair<int,int>,Data_LvStatBuff> cashedStatBuff = new Dictionary<KeyValuePair<int, int>, Data_LvStatBuff>();
        static Dictionary<KeyValuePair<int,int>,Data_LvStatUnit> cashedStatUnit = new Dictionary<KeyValuePair<int, int>, Data_LvStatUnit>();
        static Dictionary<KeyValuePair<int,int>,Data_LvStatTacticSkill> cashedStatTactic = new Dictionary<KeyValuePair<int, int>, Data_LvStatTacticSkill>();
        static Dictionary<KeyValuePair<int,int>,Data_LvStatUnitSkill> cashedStatUnitSkill = new Dictionary<KeyValuePair<int, int>, Data_LvStatUnitSkill>();
        /// <summary>
        /// Filled only by GetMiscSkillStat. PregenerateAll does not walk the misc skill table, and
        /// there is no IsExist or To_ accessor for this cache.
        /// </summary>
        static Dictionary<KeyValuePair<int,int>,Data_LvStatActiveSkill> cashedStatMiscSkill = new Dictionary<KeyValuePair<int, int>, Data_LvStatActiveSkill>();

        /// <summary>
        /// Fills the caches ahead of use by calling each lookup for levels 1 through MaxLv of every
        /// row whose AutoFill is set. Levels that exist as table rows come back uncached, so only
        /// gap levels end up cached. The buff and tactic lookups throw when an anchor row is
        /// missing, which stops the whole pass. The unit and unit-skill lookups return null
        /// instead, and the loop carries on.
        /// </summary>
        public static void PregenerateAll()
        {
            //BUFF
            IDictionaryEnumerator buffIter = DataManager.Data_LvStatBuff.GetEnumerator();
            while (buffIter.MoveNext())
            {
                // The enumerator's Value is the table row. The cast assumes every value in this
                // table is a Data_LvStatBuff.
                Data_LvStatBuff data = (Data_LvStatBuff)buffIter.Value;
                if (data.AutoFill == false)
                    continue;
                // lv runs from 0 to MaxLv-1, so the lookup receives levels 1 to MaxLv. A MaxLv of
                // 0 or less generates nothing for that row.
                for (int lv=0;lv<data.MaxLv;lv++)
                    Data_LvStatBuff(data.Id, lv + 1);
            }
            //UNIT
            IDictionaryEnumerator unitIter = DataManager.Data_LvStatUnit.GetEnumerator();
            while (unitIter.MoveNext())
            {
                Data_LvStatUnit data = (Data_LvStatUnit)unitIter.Value;
                if (data.AutoFill == false)
                    continue;
                for (int lv=0;lv<data.MaxLv;lv++)
                    Data_LvStatUnit(data.Id, lv + 1);
            }
            //TACTIC
            IDictionaryEnumerator tacticIter = DataManager.Data_LvStatTacticSkill.GetEnumerator();
            while (tacticIter.MoveNext())
            {
                Data_LvStatTacticSkill data = (Data_LvStatTacticSkill)tacticIter.Value;
                if (data.AutoFill == false)
                    continue;
                for (int lv = 0; lv < data.MaxLv; lv++)
                    Data_LvStatTacticSkill(data.Id, lv + 1);
            }
            //UNITSKILL
            IDictionaryEnumerator unitSkillIter = DataManager.Data_LvStatUnitSkill.GetEnumerator();
            while (unitSkillIter.MoveNext())
            {
                Data_LvStatUnitSkill data = (Data_LvStatUnitSkill)unitSkillIter.Value;
                if (data.AutoFill == false)
                    continue;
                for (int lv = 0; lv < data.MaxLv; lv++)
                    Data_LvStatUnitSkill(data.Id, lv + 1);
            }
        }
        public static bool IsExist_CashedStatBuff()
        {
            // True only when at least one interpolated row has been cached. Rows served straight
            // from the table never count.
            if (cashedStatBuff == null)
                return false;
            return cashedStatBuff.Count == 0 ? false : true;
        }
        public static Dictionary<KeyValuePair<int, int>, Data_LvStatBuff> To_Data_LvStatBuff()
        {
            // Shallow copy: adding or removing entries in the result leaves the cache alone, but
            // its values are the same row instances the cache holds.
            Dictionary<KeyValuePair<int, int>, Data_LvStatBuff> copy = new Dictionary<KeyValuePair<int, int>, Data_LvStatBuff>();
            foreach (KeyValuePair<KeyValuePair<int, int>, Data_LvStatBuff> i in cashedStatBuff)
                copy.Add(i.Key, i.Value); // copy.
            return copy;
        }
        /// <summary>
        /// Worked case for lv 23 with no exact row: the anchors are 20 and 30, and if the level-20
        /// row's Lv is 20, the step is 3. Each interpolated stat then moves 30% of the way from the
        /// level-20 value to the level-30 value. Levels 1 to 9 use anchors 0 and 10, so a level-0
        /// row must exist for them. A missing anchor throws.
        /// </summary>
        public static Data_LvStatBuff Data_LvStatBuff(int id, int lv)
        {
            // lvStat index에 id, lv가 정확하게 있으면 그놈으로
            Data_LvStatBuff lvStat = DataManager.Data_LvStatBuff.Find(new TwoKey(id, lv));
            // Exact table rows are returned as they are and are never copied into the cache.
            if (lvStat != null)
                return lvStat;

            // cash에 id, lv 계산했던 놈 있으면 그놈으로
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, lv);
            if (cashedStatBuff.ContainsKey(key))
                return cashedStatBuff[key];

            // id, lv는 없으니 새로 계산
            // bottomStat, topStat
            int bottomLv = GetBottomLv(lv);
            int topLv = GetTopLv(lv);
            // Only the two anchor rows are read; table rows for levels between them play no part.
            Data_LvStatBuff bottomStat = DataManager.Data_LvStatBuff.Find(new TwoKey(id, bottomLv));
            Data_LvStatBuff topStat = DataManager.Data_LvStatBuff.Find(new TwoKey(id, topLv));
            // Buff lookups fail with an exception here, while the unit and unit-skill lookups
            // return null in the same case.
            if (bottomStat == null || topStat == null)
                throw new System.Exception(string.Format("Data_LvStatBuff id{0},lv{1} error", id, lv));

            // calculate
            Data_LvStatBuff newStat = Calculate(bottomStat, topStat, lv - bottomStat.Lv);
            // not to get from cash but buff.xls value
            newStat.Lv = lv;
            // Lv is stamped with the requested level before caching, so the row reports lv
            // whatever Set took from the bottom row. Add cannot hit a duplicate key because
            // ContainsKey was checked above.
            cashedStatBuff.Add(key, newStat);

            return newStat;
        }
        /// <summary>
        /// Builds a fresh row seeded from bottom through Set, then overwrites the listed fields
        /// with values step tenths of the way from bottom to top. A step of 0 gives bottom's values
        /// and 10 gives top's. Fields not listed keep what Set gave them. The Lerp overload used
        /// depends on each field's declared type.
        /// </summary>
        static Data_LvStatBuff Calculate(Data_LvStatBuff bottom, Data_LvStatBuff top, int step)
        {
            Data_LvStatBuff newStat = new Data_LvStatBuff();
            newStat.Set(bottom);

            // property copy
            newStat.Shield = Lerp(bottom.Shield, top.Shield, step * 0.1f);
            newStat.ShieldPercentage = Lerp(bottom.ShieldPercentage, top.ShieldPercentage, step* 0.1f);
            // stat copy
            newStat.GRO_DEFENCE = Lerp(bottom.GRO_DEFENCE, top.GRO_DEFENCE, step * 0.1f);
            // Growth (GRO_) rates are interpolated the same way as flat stats. StatCalculator.Make
            // later multiplies them by character level.
            newStat.GRO_LUCK = Lerp(bottom.GRO_LUCK, top.GRO_LUCK, step * 0.1f);
            newStat.GRO_MAGIC = Lerp(bottom.GRO_MAGIC, top.GRO_MAGIC, step * 0.1f);
            newStat.GRO_POWER = Lerp(bottom.GRO_POWER, top.GRO_POWER, step * 0.1f);
            newStat.GRO_SPEED = Lerp(bottom.GRO_SPEED, top.GRO_SPEED, step * 0.1f);
            newStat.DEFENCE = Lerp(bottom.DEFENCE, top.DEFENCE, step * 0.1f);
            newStat.LUCK = Lerp(bottom.LUCK, top.LUCK, step * 0.1f);
            newStat.MAGIC = Lerp(bottom.MAGIC, top.MAGIC, step * 0.1f);
            newStat.POWER = Lerp(bottom.POWER, top.POWER, step * 0.1f);
            newStat.SPEED = Lerp(bottom.SPEED, top.SPEED, step * 0.1f);
            newStat.PSD = Lerp(bottom.PSD, top.PSD, step * 0.1f); 
            newStat.ARM = Lerp(bottom.ARM, top.ARM, step * 0.1f); 
            newStat.MGD = Lerp(bottom.MGD, top.MGD, step * 0.1f); 
            newStat.MGR = Lerp(bottom.MGR, top.MGR, step * 0.1f); 
            newStat.HP = Lerp(bottom.HP, top.HP, step * 0.1f);
            newStat.CRI = Lerp(bottom.CRI, top.CRI, step * 0.1f); 
            newStat.HPR = Lerp(bottom.HPR, top.HPR, step * 0.1f); 
            newStat.ATTD = Lerp(bottom.ATTD, top.ATTD, step * 0.1f); 
            newStat.ACT = Lerp(bottom.ACT, top.ACT, step * 0.1f); 
            newStat.MS = Lerp(bottom.MS, top.MS, step * 0.1f);
            newStat.RGT = Lerp(bottom.RGT, top.RGT, step * 0.1f); 
            newStat.IDR = Lerp(bottom.IDR, top.IDR, step * 0.1f);

            return newStat;
        }

        // Unit
        public static bool IsExist_CashedStatUnit()
        {
            if (cashedStatUnit == null)
                return false;
            return cashedStatUnit.Count == 0 ? false : true;
        }
        public static Dictionary<KeyValuePair<int, int>, Data_LvStatUnit> To_Data_LvStatUnit()
        {
            Dictionary<KeyValuePair<int, int>, Data_LvStatUnit> copy = new Dictionary<KeyValuePair<int, int>, Data_LvStatUnit>();
            foreach (KeyValuePair<KeyValuePair<int, int>, Data_LvStatUnit> i in cashedStatUnit)
                copy.Add(i.Key, i.Value); // copy.
            return copy;
        }
        /// <summary>
        /// Same three-step lookup on 10-level anchors as the buff version, but a missing anchor
        /// yields null, so callers must handle null. A null result is not cached, so such calls
        /// repeat the anchor lookups every time.
        /// </summary>
        public static Data_LvStatUnit Data_LvStatUnit(int id, int lv)
        {
            // lvStat index에 id, lv가 정확하게 있으면 그놈으로
            Data_LvStatUnit lvStat = DataManager.Data_LvStatUnit.Find(new TwoKey(id, lv));
            if (lvStat != null)
                return lvStat;

            // cash에 id, lv 계산했던 놈 있으면 그놈으로
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, lv);
            if (cashedStatUnit.ContainsKey(key))
                return cashedStatUnit[key];

            // id, lv는 없으니 새로 계산
            // bottomStat, topStat
            int bottomLv = GetBottomLv(lv);
            int topLv = GetTopLv(lv);
            Data_LvStatUnit bottomStat = DataManager.Data_LvStatUnit.Find(new TwoKey(id, bottomLv));
            Data_LvStatUnit topStat = DataManager.Data_LvStatUnit.Find(new TwoKey(id, topLv));
            if (bottomStat == null || topStat == null)
                return null;

            // calculate
            Data_LvStatUnit newStat = Calculate(bottomStat, topStat, lv - bottomStat.Lv);
            // not to get from cash but unit.xls value
            newStat.Lv = lv;
            cashedStatUnit.Add(key, newStat);

            return newStat;
        }
        static Data_LvStatUnit Calculate(Data_LvStatUnit bottom, Data_LvStatUnit top, int step)
        {
            Data_LvStatUnit newStat = new Data_LvStatUnit();
            // LimitEquipEnchantAll is taken from bottom rather than interpolated, so it changes
            // only when the level reaches the next anchor. The stat fields below use step tenths,
            // as in the buff version.
            newStat.Set(bottom);

            // property copy
            newStat.LimitEquipEnchantAll = bottom.LimitEquipEnchantAll;
            // stat copy

            newStat.GRO_DEFENCE = Lerp(bottom.GRO_DEFENCE, top.GRO_DEFENCE, step * 0.1f);
            newStat.GRO_LUCK = Lerp(bottom.GRO_LUCK, top.GRO_LUCK, step * 0.1f);
            newStat.GRO_MAGIC = Lerp(bottom.GRO_MAGIC, top.GRO_MAGIC, step * 0.1f);
            newStat.GRO_POWER = Lerp(bottom.GRO_POWER, top.GRO_POWER, step * 0.1f);
            newStat.GRO_SPEED = Lerp(bottom.GRO_SPEED, top.GRO_SPEED, step * 0.1f);
            newStat.DEFENCE = Lerp(bottom.DEFENCE, top.DEFENCE, step * 0.1f);
            newStat.LUCK = Lerp(bottom.LUCK, top.LUCK, step * 0.1f);
            newStat.MAGIC = Lerp(bottom.MAGIC, top.MAGIC, step * 0.1f);
            newStat.POWER = Lerp(bottom.POWER, top.POWER, step * 0.1f);
            newStat.SPEED = Lerp(bottom.SPEED, top.SPEED, step * 0.1f);
            newStat.PSD = Lerp(bottom.PSD, top.PSD, step * 0.1f);
            newStat.ARM = Lerp(bottom.ARM, top.ARM, step * 0.1f);
            newStat.MGD = Lerp(bottom.MGD, top.MGD, step * 0.1f);
            newStat.MGR = Lerp(bottom.MGR, top.MGR, step * 0.1f);
            newStat.HP = Lerp(bottom.HP, top.HP, step * 0.1f);
            newStat.CRI = Lerp(bottom.CRI, top.CRI, step * 0.1f);
            newStat.HPR = Lerp(bottom.HPR, top.HPR, step * 0.1f);
            newStat.ATTD = Lerp(bottom.ATTD, top.ATTD, step * 0.1f);
            newStat.ACT = Lerp(bottom.ACT, top.ACT, step * 0.1f);
            newStat.MS = Lerp(bottom.MS, top.MS, step * 0.1f);
            newStat.RGT = Lerp(bottom.RGT, top.RGT, step * 0.1f);
            newStat.IDR = Lerp(bottom.IDR, top.IDR, step * 0.1f);

            return newStat;
        }

        // Tactic
        public static bool IsExist_CashedStatTactic()
        {
            if (cashedStatTactic == null)
                return false;
            return cashedStatTactic.Count == 0 ? false : true;
        }
        public static Dictionary<KeyValuePair<int, int>, Data_LvStatTacticSkill> To_Data_LvStatTacticSkill()
        {
            Dictionary<KeyValuePair<int, int>, Data_LvStatTacticSkill> copy = new Dictionary<KeyValuePair<int, int>, Data_LvStatTacticSkill>();
            foreach (KeyValuePair<KeyValuePair<int, int>, Data_LvStatTacticSkill> i in cashedStatTactic)
                copy.Add(i.Key, i.Value); // copy.
            return copy;
        }
        /// <summary>
        /// Tactic skills use 5-level anchors. For lv 7 the anchors are 5 and 10, and if the level-5
        /// row's Lv is 5 the step is 2, which Calculate turns into a rate of 0.4. A missing anchor
        /// throws.
        /// </summary>
        public static Data_LvStatTacticSkill Data_LvStatTacticSkill(int id, int lv)
        {
            // lvStat index에 id, lv가 정확하게 있으면 그놈으로
            Data_LvStatTacticSkill lvStat = DataManager.Data_LvStatTacticSkill.Find(new TwoKey(id, lv));
            if (lvStat != null)
                return lvStat;

            // cash에 id, lv 계산했던 놈 있으면 그놈으로
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, lv);
            if (cashedStatTactic.ContainsKey(key))
                return cashedStatTactic[key];

            // id, lv는 없으니 새로 계산
            // bottomStat, topStat
            int bottomLv = GetBottomLv_5Step(lv);
            int topLv = GetTopLv_5Step(lv);
            Data_LvStatTacticSkill bottomStat = DataManager.Data_LvStatTacticSkill.Find(new TwoKey(id, bottomLv));
            Data_LvStatTacticSkill topStat = DataManager.Data_LvStatTacticSkill.Find(new TwoKey(id, topLv));
            if (bottomStat == null || topStat == null)
                throw new System.Exception(string.Format("Data_LvStatTacticSkill id{0},lv{1} error", id, lv));

            // calculate
            Data_LvStatTacticSkill newStat = Calculate(bottomStat, topStat, lv - bottomStat.Lv);
            // not to get from cash but buff.xls value
            newStat.Lv = lv;
            cashedStatTactic.Add(key, newStat);

            return newStat;
        }
        /// <summary>
        /// The rate is step times 0.2 to match the 5-level spacing, so steps 0 to 4 cover 0% to 80%
        /// of the way to top. Research time and research cost fields are interpolated along with
        /// damage, heal and cooldowns.
        /// </summary>
        static Data_LvStatTacticSkill Calculate(Data_LvStatTacticSkill bottom, Data_LvStatTacticSkill top, int step)
        {
            Data_LvStatTacticSkill newStat = new Data_LvStatTacticSkill();
            newStat.Set(bottom);

            // stat copy
            newStat.Damage = Lerp(bottom.Damage, top.Damage, step * 0.2f);
            newStat.HpHeal = Lerp(bottom.HpHeal, top.HpHeal, step * 0.2f);
            newStat.StartCoolTime = Lerp(bottom.StartCoolTime, top.StartCoolTime, step * 0.2f);
            newStat.CoolTime = Lerp(bottom.CoolTime, top.CoolTime, step * 0.2f);
            newStat.ResearchTime = Lerp(bottom.ResearchTime, top.ResearchTime, step * 0.2f);
            newStat.Research_CompleteRuby = Lerp(bottom.Research_CompleteRuby, top.Research_CompleteRuby, step * 0.2f);
            newStat.Research_ByFragment = Lerp(bottom.Research_ByFragment, top.Research_ByFragment, step * 0.2f);

            return newStat;
        }

        // Passive Skill
        public static bool IsExist_CashedStatUnitSkill()
        {
            if (cashedStatUnitSkill == null)
                return false;
            return cashedStatUnitSkill.Count == 0 ? false : true;
        }
        public static Dictionary<KeyValuePair<int, int>, Data_LvStatUnitSkill> To_Data_LvStatUnitSkill()
        {
            Dictionary<KeyValuePair<int, int>, Data_LvStatUnitSkill> copy = new Dictionary<KeyValuePair<int, int>, Data_LvStatUnitSkill>();
            foreach (KeyValuePair<KeyValuePair<int, int>, Data_LvStatUnitSkill> i in cashedStatUnitSkill)
                copy.Add(i.Key, i.Value); // copy.
            return copy;
        }
        /// <summary>
        /// Same lookup as for units: 10-level anchors, and null rather than an exception when an
        /// anchor row is missing.
        /// </summary>
        public static Data_LvStatUnitSkill Data_LvStatUnitSkill(int id, int lv)
        {
            // lvStat index에 id, lv가 정확하게 있으면 그놈으로
            Data_LvStatUnitSkill lvStat = DataManager.Data_LvStatUnitSkill.Find(new TwoKey(id, lv));
            if (lvStat != null)
                return lvStat;

            // cash에 id, lv 계산했던 놈 있으면 그놈으로
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, lv);
            if (cashedStatUnitSkill.ContainsKey(key))
                return cashedStatUnitSkill[key];

            // id, lv는 없으니 새로 계산
            // bottomStat, topStat
            int bottomLv = GetBottomLv(lv);
            int topLv = GetTopLv(lv);
            Data_LvStatUnitSkill bottomStat = DataManager.Data_LvStatUnitSkill.Find(new TwoKey(id, bottomLv));
            Data_LvStatUnitSkill topStat = DataManager.Data_LvStatUnitSkill.Find(new TwoKey(id, topLv));
            if (bottomStat == null || topStat == null)
                return null;

            // calculate
            Data_LvStatUnitSkill newStat = Calculate(bottomStat, topStat, lv - bottomStat.Lv);
            // not to get from cash but unit.xls value
            newStat.Lv = lv;
            cashedStatUnitSkill.Add(key, newStat);

            return newStat;
        }
        /// <summary>
        /// Public, unlike the buff, unit and tactic overloads. Only Damage, HpHeal, StartCoolTime
        /// and CoolTime are interpolated; every other field stays as Set left it from bottom.
        /// </summary>
        public static Data_LvStatUnitSkill Calculate(Data_LvStatUnitSkill bottom, Data_LvStatUnitSkill top, int step)
        {
            Data_LvStatUnitSkill newStat = new Data_LvStatUnitSkill();
            newStat.Set(bottom);

            // stat copy
            newStat.Damage = Lerp(bottom.Damage, top.Damage, step * 0.1f);
            newStat.HpHeal = Lerp(bottom.HpHeal, top.HpHeal, step * 0.1f);
            newStat.StartCoolTime = Lerp(bottom.StartCoolTime, top.StartCoolTime, step * 0.1f);
            newStat.CoolTime = Lerp(bottom.CoolTime, top.CoolTime, step * 0.1f);
            return newStat;
        }

        // Active Skill
        public static Data_LvStatActiveSkill GetMiscSkillStat(int id, int lv)
        {
            // lvStat index에 id, lv가 정확하게 있으면 그놈으로
            Data_LvStatActiveSkill lvStat = DataManager.Data_LvStatMiscSkill.Find(new TwoKey(id, lv));
            // Reads the misc skill table, whose rows are Data_LvStatActiveSkill, using 10-level
            // anchors, and throws when an anchor row is missing.
            if (lvStat != null)
                return lvStat;

            // cash에 id, lv 계산했던 놈 있으면 그놈으로
            var key = new KeyValuePair<int, int>(id, lv);
            if (cashedStatMiscSkill.ContainsKey(key))
                return cashedStatMiscSkill[key];

            // id, lv는 없으니 새로 계산
            // bottomStat, topStat
            int bottomLv = GetBottomLv(lv);
            int topLv = GetTopLv(lv);
            Data_LvStatActiveSkill bottomStat = DataManager.Data_LvStatMiscSkill.Find(new TwoKey(id, bottomLv));
            Data_LvStatActiveSkill topStat = DataManager.Data_LvStatMiscSkill.Find(new TwoKey(id, topLv));
            if (bottomStat == null || topStat == null)
                throw new System.Exception(string.Format("GetMiscSkillStat id{0},lv{1} error", id, lv));

            // calculate
            var newStat = Calculate(bottomStat, topStat, lv - bottomStat.Lv);
            newStat.Lv = lv;
            cashedStatMiscSkill.Add(key, newStat);

            return newStat;
        }
        /// <summary>
        /// Interpolates the same four fields as the unit-skill overload at the same step-tenths
        /// rate.
        /// </summary>
        public static Data_LvStatActiveSkill Calculate(Data_LvStatActiveSkill bottom, Data_LvStatActiveSkill top, int step)
        {
            Data_LvStatActiveSkill newStat = new Data_LvStatActiveSkill();
            newStat.Set(bottom);

            // stat copy
            newStat.Damage = Lerp(bottom.Damage, top.Damage, step * 0.1f);
            newStat.HpHeal = Lerp(bottom.HpHeal, top.HpHeal, step * 0.1f);
            newStat.StartCoolTime = Lerp(bottom.StartCoolTime, top.StartCoolTime, step * 0.1f);
            newStat.CoolTime = Lerp(bottom.CoolTime, top.CoolTime, step * 0.1f);
            return newStat;
        }

        // STATIC METHOD
        static int GetBottomLv(int lv) { return (lv / 10) * 10; }
        static int GetBottomLv_5Step(int lv) { return (lv / 5) * 5; }
        /// <summary>
        /// The top anchor is always the next multiple strictly above lv, even when lv is itself a
        /// multiple: lv 20 gives 30. Integer division truncates toward zero, so lv -3 gives bottom
        /// 0 and top 10.
        /// </summary>
        static int GetTopLv(int lv) { return ((lv / 10) + 1) * 10; }
        static int GetTopLv_5Step(int lv) { return ((lv / 5) + 1) * 5; }
        /// <summary>
        /// Works out the offset in float, then the cast truncates it toward zero. From 100 to 105
        /// at rate 0.5 the offset 2.5 becomes 2, giving 102. From 105 to 100 it becomes -2, giving
        /// 103. Rates outside 0 to 1 extrapolate, because nothing clamps them.
        /// </summary>
        static int Lerp(int min, int max, float rate)
        {
            return min + (int)((max - min) * rate);
        }
        /// <summary>
        /// Float version with no rounding, used for fields declared float.
        /// </summary>
        static float Lerp(float min, float max, float rate)
        {
            return min + (max - min) * rate;
        }
    }
}
