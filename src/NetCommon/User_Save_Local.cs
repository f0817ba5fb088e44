/*
 * Holds the player's saved state as plain serializable containers for heroes, dungeons with their
 * stages, items and runes, quests, shop, tactics and treasure. Each property marked JsonIgnore
 * forwards to a public field with a short name, so Json.NET serializes the fields and those names
 * become the JSON keys. The list wrappers search linearly and return the first match or null, and
 * their remove methods delete every entry with a matching key. IndunInfo creates StageInfo records
 * on first write, and StateChecker reads those records and TacticInfo's completion time to decide
 * locks and research state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
    [Serializable]
    public class Hero_InfoList
    {
        [JsonIgnore]
        public List<HeroInfo> HeroList { get { return g; } set { g = value; } }
        public List<HeroInfo> g = new List<HeroInfo>();

        /// <summary>
        /// A linear scan that returns the first hero with this ID, or null. Duplicates after the
        /// first are never returned, though Remove deletes them all.
        /// </summary>
        public HeroInfo Find(int id)
        {
            for (int i = 0; i < HeroList.Count; i++) {
                if (HeroList[i].ID == id) {
                    return HeroList[i];
                }
            }
            return null;
        }

        public void Remove(int id)
        {
            HeroList.RemoveAll(info => info.ID == id);
        }
    }

    [Serializable]
    public class StageInfo
    {
        [JsonIgnore]
        public int ID { get { return i; } set { i = value; } }
        public int i = 0;

        [JsonIgnore]
        public int MaxWaveClear { get { return j; } set { j = value; } }
        /// <summary>
        /// MaxWaveClear starts at 1 while every other counter starts at 0, so a newly created
        /// record already carries 1 here.
        /// </summary>
        public int j = 1;

        [JsonIgnore]
        public int RemainTicketCount { get { return k; } set { k = value; } }
        public int k = 0;

        [JsonIgnore]
        public int DailyBuyTicketCount { get { return r; } set { r = value; } }
        public int r = 0;

        [JsonIgnore]
        public int DailyStagePlayCount { get { return s; } set { s = value; } }
        public int s = 0;

        [JsonIgnore]
        public int TotalStagePlayCount { get { return e; } set { e = value; } }
        public int e = 0;

        [JsonIgnore]
        public int DailyStageClearCount { get { return a; } set { a = value; } }
        public int a = 0;

        [JsonIgnore]
        public int TotalStageClearCount { get { return t; } set { t = value; } }
        public int t = 0;

        [JsonIgnore]
        public bool IsHell { get { return h; } set { h = value; } }
        public bool h = false;
    }


    [Serializable]
    public class IndunInfo
    {
        [JsonIgnore]
        public int ID { get { return i; } set { i = value; } }
        public int i = 0;

        /// <summary>
        /// Normal and hell stages live in separate lists and are matched by ID only within their
        /// own list, so stage 3 can appear once in each.
        /// </summary>
        [JsonIgnore]
        public List<StageInfo> NormalStageInfoList { get { return v; } set { v = value; } }
        public List<StageInfo> v = new List<StageInfo>();

        [JsonIgnore]
        public List<StageInfo> HellStageInfoList { get { return h; } set { h = value; } }
        public List<StageInfo> h = new List<StageInfo>();

        /// <summary>
        /// Gets or creates the StageInfo for the stage in the list chosen by isHell, then
        /// overwrites either the daily or the total play count; the value replaces the old one
        /// rather than adding to it. A new record keeps StageInfo's defaults for its other
        /// counters.
        /// </summary>
        public void SetStagePlayCount(int stage, int count, bool isHell, bool isDaily)
        {
            StageInfo stageInfo = GetStageInfo(stage, isHell);
            if (stageInfo == null) {
                stageInfo = new StageInfo();
                stageInfo.ID = stage;
                stageInfo.IsHell = isHell;
                if (isHell) {
                    HellStageInfoList.Add(stageInfo);
                }
                else {
                    NormalStageInfoList.Add(stageInfo);
                }
            }

            if (isDaily) {
                stageInfo.DailyStagePlayCount = count;
            }
            else {
                stageInfo.TotalStagePlayCount = count;
            }
        }

        /// <summary>
        /// Uses the same get-or-create step as SetStagePlayCount. Example: on an empty IndunInfo,
        /// SetStageClearCount(3, 2, false, false) appends a normal StageInfo with ID 3 and
        /// TotalStageClearCount 2. IsStageLock then treats stage 3 as open, and because it has been
        /// cleared, stage 4 as open too.
        /// </summary>
        public void SetStageClearCount(int stage, int count, bool isHell, bool isDaily)
        {
            StageInfo stageInfo = GetStageInfo(stage, isHell);
            if (stageInfo == null) {
                stageInfo = new StageInfo();
                stageInfo.ID = stage;
                stageInfo.IsHell = isHell;
                if (isHell) {
                    HellStageInfoList.Add(stageInfo);
                }
                else {
                    NormalStageInfoList.Add(stageInfo);
                }
            }

            if (isDaily) {
                stageInfo.DailyStageClearCount = count;
            }
            else {
                stageInfo.TotalStageClearCount = count;
            }
        }

        /// <summary>
        /// List.Find yields null when no stage has that ID, which IsStageLock reads as a stage not
        /// yet reached.
        /// </summary>
        public StageInfo GetStageInfo(int stage, bool isHell)
        {
            if (isHell) {
                return HellStageInfoList.Find(s => s.ID == stage);
            }
            else {
                return NormalStageInfoList.Find(s => s.ID == stage);
            }
        }

        /// <summary>
        /// The four sums walk the whole list on each call and return 0 for an empty list.
        /// </summary>
        public int DailyNormalStageClearCount
        {
            get
            {
                int sum = 0;
                foreach (NetCommon.StageInfo stage in NormalStageInfoList) {
                    sum += stage.DailyStageClearCount;
                }
                return sum;
            }
        }

        public int DailyHellStageClearCount
        {
            get
            {
                int sum = 0;
                foreach (NetCommon.StageInfo stage in HellStageInfoList) {
                    sum += stage.DailyStageClearCount;
                }
                return sum;
            }
        }

        public int TotalNoramlStageClearCount
        {
            get
            {
                int sum = 0;
                foreach (NetCommon.StageInfo stage in NormalStageInfoList) {
                    sum += stage.TotalStageClearCount;
                }
                return sum;
            }
        }

        public int TotalHellStageClearCount
        {
            get
            {
                int sum = 0;
                foreach (NetCommon.StageInfo stage in HellStageInfoList) {
                    sum += stage.TotalStageClearCount;
                }
                return sum;
            }
        }
    }


    [Serializable]
    public class Indun_InfoList
    {
        [JsonIgnore]
        public FarmingInfo FarmingInfo { get { return fi; } set { fi = value; } }
        /// <summary>
        /// Starts as an empty FarmingInfo rather than null.
        /// </summary>
        public FarmingInfo fi = new FarmingInfo();

        [JsonIgnore]
        public List<IndunInfo> IndunList { get { return g; } set { g = value; } }
        public List<IndunInfo> g = new List<IndunInfo>();

        /// <summary>
        /// A linear first-match lookup that returns null when no dungeon has this ID.
        /// </summary>
        public IndunInfo Find(int id)
        {
            for (int i = 0; i < IndunList.Count; i++) {
                if (IndunList[i].ID == id) {
                    return IndunList[i];
                }
            }
            return null;
        }

        public void Remove(int id)
        {
            IndunList.RemoveAll(info => info.ID == id);
        }
    }


    [Serializable]
    public class ItemInfo
    {
        [JsonIgnore]
        public int ID { get { return i; } set { i = value; } }
        public int i = 0;

        [JsonIgnore]
        public int Grade { get { return g; } set { g = value; } }
        public int g = 0;

        /// <summary>
        /// SN is a long key separate from ID; FindBySN, FindRuneInfo and RemoveBySN all key on it.
        /// </summary>
        [JsonIgnore]
        public long SN { get { return s; } set { s = value; } }
        public long s = 0;

        [JsonIgnore]
        public int Count { get { return c; } set { c = value; } }
        public int c = 0;

        [JsonIgnore]
        public RuneInfo RuneInfo { get { return r; } set { r = value; } }
        /// <summary>
        /// Null by default, so an item without a rune has no RuneInfo.
        /// </summary>
        public RuneInfo r = null;
    }


    [Serializable]
    public class Item_InfoList
    {
        [JsonIgnore]
        public List<ItemInfo> InfoList { get { return g; } set { g = value; } }
        public List<ItemInfo> g = new List<ItemInfo>();

        /// <summary>
        /// Returns the first item with this ID, so when several items share an ID only the earliest
        /// is found.
        /// </summary>
        public ItemInfo FindById(int id)
        {
            for (int i = 0; i < InfoList.Count; i++) {
                if (InfoList[i].ID == id) {
                    return InfoList[i];
                }
            }
            return null;
        }

        public ItemInfo FindBySN(Int64 SN)
        {
            for (int i = 0; i < InfoList.Count; i++) {
                if (InfoList[i].SN == SN) {
                    return InfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this one skips null entries. It returns the matching item's
        /// RuneInfo, which may itself be null, so a null result can mean either no item with that
        /// SN or an item without a rune.
        /// </summary>
        public RuneInfo FindRuneInfo(long sn)
        {
            for (int i = 0; i < InfoList.Count; i++) {
                if (InfoList[i] != null) {
                    if (InfoList[i].SN == sn) {
                        return InfoList[i].RuneInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every item with this SN, not only the first.
        /// </summary>
        public void RemoveBySN(long sn)
        {
            InfoList.RemoveAll(info => info.SN == sn);
        }
    }


    [Serializable]
    public class RuneInfo
    {
        [JsonIgnore]
        public int Direction { get { return dr; } set { dr = value; } }
        public int dr = 0;

        [JsonIgnore]
        public List<StatInfo> StatInfoList { get { return sil; } set { sil = value; } }
        /// <summary>
        /// Starts null, unlike the other lists in this file, so code reading StatInfoList must
        /// handle null until a list is assigned.
        /// </summary>
        public List<RuneInfo.StatInfo> sil = null;

        [JsonIgnore]
        public StatInfo ExtraStat { get { return bs; } set { bs = value; } }
        public StatInfo bs = null;

        [JsonIgnore]
        public int HeroID { get { return hi; } set { hi = value; } }
        public int hi = 0;

        [Serializable]
        public class StatInfo
        {
            [JsonIgnore]
            public ExcelData.StatType StatType { get { return e; } set { e = value; } }
            /// <summary>
            /// A new StatInfo defaults to StatType.ACT with a value of 0.
            /// </summary>
            public ExcelData.StatType e = ExcelData.StatType.ACT;

            [JsonIgnore]
            public float StatValue { get { return t; } set { t = value; } }
            public float t = 0.0f;
        }
    }

    [Serializable]
    public class QuestInfo
    {
        [JsonIgnore]
        public int ID { get { return i; } set { i = value; } }
        public int i = 0;
    }


    [Serializable]
    public class Quest_DailyList
    {
        [JsonIgnore]
        public List<QuestInfo> InfoList { get { return g; } set { g = value; } }
        public List<QuestInfo> g = new List<QuestInfo>();

        public void Remove(int id)
        {
            InfoList.RemoveAll(info => info.ID == id);
        }
    }


    [Serializable]
    public class Quest_List
    {
        [JsonIgnore]
        public List<QuestInfo> InfoList { get {return g; } set { g = value; } }
        public List<QuestInfo> g = new List<QuestInfo>();

        [JsonIgnore]
        public List<int> CompleteList { get { return jj; } set { jj = value; } }
        /// <summary>
        /// Completed quests are kept as bare IDs, apart from the QuestInfo entries in InfoList.
        /// </summary>
        public List<int> jj = new List<int>();

        public void Remove(int id)
        {
            InfoList.RemoveAll(info => info.ID == id);
        }

        /// <summary>
        /// FindIndex returns -1 only when no entry equals id, so this is a membership test.
        /// </summary>
        public bool IsComplete(int id)
        {
            return (-1 != CompleteList.FindIndex(info => info == id));
        }

        public QuestInfo FindRunningInfo(int id)
        {
            // Returns the first QuestInfo with this ID in InfoList, or null.
            return InfoList.Find(info => info.ID == id);
        }
    }


    [Serializable]
    public class ShopItemInfo
    {
        [JsonIgnore]
        public int ShopID { get { return s; } set { s = value; } }
        public int s = 0;

        [JsonIgnore]
        public int ShopItemListID { get { return s2; } set { s2 = value; } }
        public int s2 = 0;

        [JsonIgnore]
        public List<int> ShopSoldOutIndexList { get { return i; } set { i = value; } }
        public List<int> i = new List<int>();
    }


    [Serializable]
    public class TacticInfo
    {
        [JsonIgnore]
        public int ID { get { return i; } set { i = value; } }
        public int i = 0;

        [JsonIgnore]
        public int LV { get { return v; } set { v = value; } }
        public int v = 1;
        public int e = 1;

        /// <summary>
        /// StateChecker reads a value above zero as research in progress that completes at this
        /// time, in the same seconds UnixDateTimeHelper produces; zero means no research is
        /// running.
        /// </summary>
        [JsonIgnore]
        public long LevelUpCompleteTimeSec { get { return t; } set { t = value; } }
        public long t = 0;
    }


    [Serializable]
    public class Tactic_InfoList
    {
        [JsonIgnore]
        public List<TacticInfo> InfoList { get { return i; } set { i = value; } }
        public List<TacticInfo> i = new List<TacticInfo>();

        [JsonIgnore]
        public int[] SlotList { get { return d; } set { d = value; } }
        /// <summary>
        /// A new list has four slots, all 0.
        /// </summary>
        public int[] d = new int[4];

        public TacticInfo Find(int id)
        {
            for (int i = 0; i < InfoList.Count; i++) {
                if (InfoList[i].ID == id) {
                    return InfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the position of the first tactic with this ID in InfoList, or -1 when there is
        /// none.
        /// </summary>
        public int FindIndex(int id)
        {
            for (int i = 0; i < InfoList.Count; i++) {
                if (InfoList[i].ID == id) {
                    return i;
                }
            }
            return (-1);
        }

        public void Remove(int id)
        {
            InfoList.RemoveAll(info => info.ID == id);
        }

        /// <summary>
        /// A linear check over every slot; while any slot still holds its default 0,
        /// FindInSlotList(0) returns true.
        /// </summary>
        public bool FindInSlotList(int id)
        {
            for (int i = 0; i < SlotList.Length; i++) {
                if (SlotList[i] == id) {
                    return true;
                }
            }

            return false;
        }
    }


    [Serializable]
    public class Treasure_Info
    {
        [JsonIgnore]
        public int TreasureId { get { return to; } set { to = value; } }
        public int to = 0;

        /// <summary>
        /// Bonus items reuse ItemInfo, so each entry carries its own ID, SN and Count.
        /// </summary>
        [JsonIgnore]
        public List<ItemInfo> TreasureBonusList_Item { get { return i; } set { i = value; } }
        public List<ItemInfo> i = new List<ItemInfo>();

        /// <summary>
        /// The free counts and their expire times have separate fields for the normal and advanced
        /// kinds, serialized as f1/f2 and ft1/ft2.
        /// </summary>
        [JsonIgnore]
        public int FreeNormalTreasureCount { get { return f1; } set { f1 = value; } }
        public int f1 = 0;

        [JsonIgnore]
        public int FreeAdvancedTreasureCount { get { return f2; } set { f2 = value; } }
        public int f2 = 0;

        [JsonIgnore]
        public long FreeNormalTreasureExpireTimeSec { get { return ft1; } set { ft1 = value; } }
        public long ft1 = 0;

        [JsonIgnore]
        public long FreeAdvancedTreasureExpireTimeSec { get { return ft2; } set { ft2 = value; } }
        public long ft2 = 0;

        [JsonIgnore]
        public int TotalTryCount { get { return tc1; } set { tc1 = value; } }
        public int tc1 = 0;

        [JsonIgnore]
        public int DailyTryCount { get { return tc2; } set { tc2 = value; } }
        public int tc2 = 0;
    }
}
