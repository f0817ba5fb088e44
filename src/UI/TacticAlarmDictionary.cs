/*
 * Keeps a static record, keyed by tactic ID, of whether each tactic can currently be upgraded, for
 * UI alarm markers. Build replaces the whole map from the tactic list and evaluates every entry.
 * Rebuild re-evaluates the entries already stored and does not pick up new tactics. The
 * HaveUpgrade and CanLevelUp queries only read stored flags, so they reflect the state as of the
 * last Build or Rebuild.
 */
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI
{
    public static class TacticAlarmDictionary
    {
        /// <summary>
        /// Starts empty, so every query returns false until Build has run.
        /// </summary>
        private static Dictionary<int, Info> _InfoContainer = new Dictionary<int, Info>();

        public static void Build()
        {
            _InfoContainer = new Dictionary<int, Info>();

            // Dictionary.Add throws ArgumentException if the list holds two tactics with the same
            // Id.
            var tacticDatas = TacticListGenerator.All(false);
            for (var i = 0; i < tacticDatas.Count; ++i)
            {
                var info = new Info(tacticDatas[i]);
                
                // 정보 갱신
                info.Recalculate();
                
                // 알람 정보 추가
                _InfoContainer.Add(info.GetID(), info);
            }
        }
        
        public static void Rebuild()
        {
            var it = _InfoContainer.GetEnumerator();
            while (it.MoveNext())
            {
                var info = it.Current.Value as Info;

                // 정보 갱신
                info.Recalculate();
            }
        }

        public static bool HaveUpgrade()
        {
            var it = _InfoContainer.GetEnumerator();
            while (it.MoveNext())
            {
                var info = it.Current.Value as Info;

                if (info.HaveUpgrade())
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// The key looked up is the tactic Id that Build stored; an ID not in the map yields false
        /// instead of throwing.
        /// </summary>
        public static bool HaveUpgrade(int heroID)
        {
            if (false == _InfoContainer.ContainsKey(heroID))
            {
                return false;
            }

            return _InfoContainer[heroID].HaveUpgrade();
        }

        public static bool CanLevelUp(int heroID)
        {
            if (false == _InfoContainer.ContainsKey(heroID))
            {
                return false;
            }

            return _InfoContainer[heroID].canLevelUp;
        }
        
        #region Info

        /// <summary>
        /// Caches three flags from StateChecker for one tactic; they stay as they were until
        /// Recalculate is called again.
        /// </summary>
        public class Info
        {
            public Data_SkillTactic _TacticData = null;
            public bool canSummon = false;
            public bool canLevelUp = false;
            public bool canLevelUpComplete = false;
            
            public Info(Data_SkillTactic data)
            {
                _TacticData = data;
            }

            public void Recalculate()
            {
                canSummon = StateChecker.CanSummonTactic(_TacticData.Id, false);
                canLevelUp = StateChecker.CanLevelUpTactic(_TacticData.Id, false);
                canLevelUpComplete = StateChecker.CanLevelUpCompleteTactic(_TacticData.Id);
            }

            public int GetID()
            {
                return _TacticData.Id;
            }

            /// <summary>
            /// True when any of summon, level up or level-up completion is possible.
            /// </summary>
            public bool HaveUpgrade()
            {
                if (canSummon)
                {
                    return true;
                }

                if (canLevelUp)
                {
                    return true;
                }

                if (canLevelUpComplete)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion
    }
}
