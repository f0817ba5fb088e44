/*
 * Tracks, for four fixed treasure settings, whether the player can open one now, so the UI can
 * show an alarm. Build clears the map and adds IDs 4, 1, 14 and 11, each looked up in DataManager
 * and evaluated at once. Rebuild re-evaluates the stored entries, and the Can queries return the
 * cached results.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI
{
    public static class TreasureAlarmDictionary
    {
        private static Dictionary<int, Info> _InfoContainer = new Dictionary<int, Info>();

        public static void Build()
        {
            _InfoContainer = new Dictionary<int, Info>();

            Add(4);
            Add(1);
            Add(14);
            Add(11);
        }

        /// <summary>
        /// Add is public; adding an ID that is already present throws ArgumentException, so calling
        /// it after Build for one of the Build IDs fails.
        /// </summary>
        public static void Add(int id)
        {
            var info = new Info(DataManager.Data_TreasureSetting.Find(id));
                
            // 정보 갱신
            info.Recalculate();
                
            // 알람 정보 추가
            _InfoContainer.Add(info.GetID(), info);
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

        /// <summary>
        /// True if any stored entry's cached flag is set; an empty map gives false.
        /// </summary>
        public static bool Can()
        {
            var it = _InfoContainer.GetEnumerator();
            while (it.MoveNext())
            {
                var info = it.Current.Value as Info;

                if (info.HaveFree())
                {
                    return true;
                }
            }

            return false;
        }
        
        public static bool Can(int id)
        {
            if (false == _InfoContainer.ContainsKey(id))
            {
                return false;
            }

            return _InfoContainer[id].HaveFree();
        }
        
        #region Info

        public class Info
        {
            public Data_TreasureSetting _Data = null;
            /// <summary>
            /// Cached result; Recalculate leaves it untouched for IDs other than 1, 4, 11 and 14,
            /// so such an entry stays false.
            /// </summary>
            bool can = false;
            
            public Info(Data_TreasureSetting data)
            {
                _Data = data;
            }

            public void Recalculate()
            {
                // The current UTC time is converted by UnixDateTimeHelper with DataManager.GMT,
                // and the expire fields below are compared against this value.
                var diffTimeSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
                // For ID 11, and likewise ID 1, a free open is possible only when the expire time
                // is not after now and at least one free count remains. For example, expire 1000
                // and now 999 gives false, while now 1000 with count 1 gives true.
                if (_Data.Id == 11)
                {
                    if (NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec > diffTimeSec)
                    {
                        can = false;
                    }
                    else
                    {
                        can = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureCount > 0;
                    }
                }
                else if (_Data.Id == 1)
                {
                    if (NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec > diffTimeSec)
                    {
                        can = false;
                    }
                    else
                    {
                        can = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureCount > 0;
                    }
                }
                else if (_Data.Id == 14)
                {
                    // IDs 14 and 4 instead compare a hammer balance with the setting's Price, and
                    // an equal balance counts as enough.
                    can = NetDataContainer.UserInfo.AdvancedHammer >= _Data.Price;
                }
                else if (_Data.Id == 4)
                {
                    can = NetDataContainer.UserInfo.NormalHammer >= _Data.Price;
                }
            }

            public int GetID()
            {
                return _Data.Id;
            }

            public bool HaveFree()
            {
                return can;
            }
        }

        #endregion
    }
}
