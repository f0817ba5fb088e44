/*
 * Answers whether the player may perform a game action right now, using the local state in
 * NetDataContainer and the tables in DataManager. The checks run in order, and a failed one yields
 * false, or locked for the two lock checks. Several checks find a data row by a TwoKey of ID and
 * the current level, grade or step. They then read the row for the next step to find what it
 * requires. The stage and dungeon lock checks read IndunInfo save records and look only at normal
 * stage lists, never hell ones.
 */
using System;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace NetCommon
{
    public static class StateChecker
    {
        /// <summary>
        /// 영웅 환생 가능 여부
        /// </summary>
        public static bool CanReincarnationHero(int id, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(id);
            if (heroInfo == null) {
                return false;
            }

            if (heroInfo.LV != 99) {
                return false;
            }

            Data_ReincarnationHero data = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroInfo.ID, heroInfo.Reincarnation));
            // The hero may reincarnate only while the current reincarnation row's
            // Reincarnation_Count is below the hero's Awake value. For example, a count of 2
            // passes with Awake 3 and fails with Awake 2.
            if (data.Reincarnation_Count >= heroInfo.Awake) {
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// 영웅 각성 가능 여부
        /// </summary>
        public static bool CanAwakeHero(int id, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(id);
            if (heroInfo == null) {
                return false;
            }

            Data_ReincarnationHeroAwake data = DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(heroInfo.ID, heroInfo.Awake));
            if (data == null) {
                return false;
            }

            // A current row with Awake_Count 5 ends awakening, so the next row is read only below
            // that.
            if (data.Awake_Count == 5) {
                return false;
            }

            // The material for the next awakening step is on the row for Awake + 1. Capping the
            // held count at needCount with Mathf.Min leaves a plain have-at-least-need test: need
            // 10 and hold 7 gives 7 < 10 and fails, while holding 15 gives 10 and passes.
            data = DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(heroInfo.ID, heroInfo.Awake + 1));
            int needCount = data.ItemCount;
            int currentCount = Mathf.Min(needCount, NetDataContainer.GetItemCount(data.ItemId));
            if (currentCount < needCount) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 장비 강화(진급) 가능 여부
        /// </summary>
        public static bool CanEnchantEquipment(int heroID, int id, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(heroID);
            if(heroInfo == null) {
                return false;
            }

            EquipInfo equipInfo = NetDataContainer.GetEquipmentInfo(heroID, id);
            if(equipInfo == null) {
                return false;
            }
            
            // 진급 가능 레벨
            string[] promotionCountConfig = DataManager.Data_Config_GameSetting.Find(GameSetting.EquipmentPromotion_Count).Value.Split(new char[]{','});
            
            // 현재 강화 상태에서 진급 데이터
            Data_EnchantEquipment jg = DataManager.Data_EnchantEquipment.Find(new TwoKey(equipInfo.ID, equipInfo.EnchantGrade));
            // When the current row's Grade equals its MaxGrade, there is no further step to check.
            if (jg.Grade == jg.MaxGrade) {
                return false;
            }

            // 다음 단계 진급 데이터
            Data_EnchantEquipment jg2 = DataManager.Data_EnchantEquipment.Find(new TwoKey(equipInfo.ID, equipInfo.EnchantGrade + 1));
            // The next-grade row lists Count required materials in the parallel arrays ItemId and
            // ItemCount, and every one must be held in full.
            for (int i = 0; i < jg2.Count; i++) {
                int needCount = jg2.ItemCount[i];
                int currentCount = Mathf.Min(needCount, NetDataContainer.GetItemCount(jg2.ItemId[i]));
                if (currentCount < needCount) {
                    return false;
                }
            }

            // The game setting is a comma-separated list of grade caps indexed by the hero's
            // EquipPromotionIndex; an index past its end blocks enchanting.
            string[] promotionList = DataManager.Data_Config_GameSetting.Find(GameSetting.EquipmentPromotion_Count).Value.Split(new char[]{','});
            if (promotionList.Length <= heroInfo.EquipPromotionIndex) {
                return false;
            }

            // Example: with a list of 3,6,9 and index 1 the cap is 6, so grade 5 can move to 6 but
            // grade 6 cannot move to 7. int.Parse throws if an entry is not a number.
            int limitGrade = int.Parse(promotionList[heroInfo.EquipPromotionIndex]);
            if(limitGrade < equipInfo.EnchantGrade + 1)     // 진급 완료시에는 EnchantGrade + 1, 병사는 진급 가능 단계
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 장비 부위(병종) 진급 가능 여부
        /// </summary>
        public static bool CanEquipPromotion(int heroID, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(heroID);
            if(heroInfo == null) {
                return false;
            }

            // 진급 가능 레벨
            string[] promotionCountList = DataManager.Data_Config_GameSetting.Find(GameSetting.EquipmentPromotion_Count).Value.Split(new char[] { ',' });

            // 진급 비용
            string[] priceList = DataManager.Data_Config_Price.Find(PriceConfig.Equipment_Promotion).Price.Split(new char[] { ',' });

            if (promotionCountList.Length <= heroInfo.EquipPromotionIndex) {
                return false;
            }

            // 장군 진급은 불가능함
            if(heroInfo.EquipPromotionIndex == 5)
            {
                return false;
            }

            // Every equipped item must already be enchanted to at least the cap for the current
            // promotion index. With caps 3,6,9 and index 0, a single item at grade 2 blocks
            // promotion. An empty EquipInfoList passes this loop.
            int limitGrade = int.Parse(promotionCountList[heroInfo.EquipPromotionIndex]);
            for (int i = 0; i < heroInfo.EquipInfoList.Count; i++) {
                if (limitGrade > heroInfo.EquipInfoList[i].EnchantGrade) {
                    return false;
                }
            }

            // Money is checked only when asked, by comparing the cost with the user's Coin.
            if (checkMoney) {
                int currentMoney = int.Parse(priceList[heroInfo.EquipPromotionIndex]);
                if (currentMoney > NetDataContainer.UserInfo.Coin) {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// 인물의 레벨업 가능 여부
        /// </summary>
        public static bool CanLevelUpHero(int id, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(id);
            if(heroInfo == null) {
                return false;
            }

            // Two tables decide this: the level stat row supplies MaxLv, and the current
            // reincarnation row names the level-up price table that applies.
            Data_LvStatUnit levelStatInfo = LvStatCalculator.Data_LvStatUnit(heroInfo.ID, heroInfo.LV);
            Data_ReincarnationHero data = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroInfo.ID, heroInfo.Reincarnation)); 
            Data_LvUpPrice data2 = DataManager.Data_LvUpPrice.Find(data.LvUpPriceTable);

            bool canLvUp = levelStatInfo.MaxLv > heroInfo.LV;
            if (canLvUp && checkMoney) {
                // Prices are indexed from zero by level, so a hero at level 10 is charged
                // Price[9].
                int currentUserMoney = data2.Price[heroInfo.LV - 1];
                canLvUp = NetDataContainer.UserInfo.Coin >= currentUserMoney;
            }
            
            return canLvUp;
        }

        /// <summary>
        /// 전술(주문) 레벨업 가능 여부
        /// </summary>
        public static bool CanLevelUpTactic(int id, bool checkMoney)
        {
            TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(id);
            if (tacticInfo == null) {
                return false;
            }

            if(tacticInfo.LevelUpCompleteTimeSec > 0) { // 레벨업 도전 중에는 불가
                return false;
            }

            // Level rows are read for LV + 1. Both the level check and the fragment check run, and
            // either one can clear canLvUp.
            Data_LvStatTacticSkill nextLvStatInfo = LvStatCalculator.Data_LvStatTacticSkill(tacticInfo.ID, tacticInfo.LV + 1);
            bool canLvUp = nextLvStatInfo.MaxLv > tacticInfo.LV;

            // Fragments are counted as items whose ID is the tactic's own ID.
            int currentNeedFragmentCount = NetDataContainer.GetItemCount(tacticInfo.ID);
            if (currentNeedFragmentCount < nextLvStatInfo.Research_ByFragment) {
                canLvUp = false;
            }

            return canLvUp;
        }

        /// <summary>
        /// 전술(주문) 레벨업 완료 가능 여부
        /// </summary>
        public static bool CanLevelUpCompleteTactic(int id)
        {
            TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(id);
            if (tacticInfo == null) {
                return false;
            }

            // A completion time of zero or below means no research is running.
            if (tacticInfo.LevelUpCompleteTimeSec <= 0) {
                return false;
            }

            // The current time must be strictly later than the stored completion time, so at the
            // exact second this still reports false.
            return (UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT) > tacticInfo.LevelUpCompleteTimeSec);
        }

        /// <summary>
        /// 영웅을 소환할 수 있는가
        /// </summary>
        public static bool CanSummonHero(int id, bool checkMoney)
        {
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(id);
            if(heroInfo != null)    // 영웅이 이미 존재함
            {
                return false;
            }

            // Summoning needs a hero table row for the ID and ItemCount of its ItemId; the
            // Mathf.Min cap works as in CanAwakeHero.
            Data_UnitHero hero = DataManager.Data_UnitHero.Find(id);
            if(hero == null) {
                return false;
            }

            int needCount = hero.ItemCount;
            int currentCount = Mathf.Min(needCount, NetDataContainer.GetItemCount(hero.ItemId));
            if (currentCount < needCount) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 전술(주문)을 소환할 수 있는가
        /// </summary>
        public static bool CanSummonTactic(int id, bool checkMoney)
        {
            TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(id);
            if(tacticInfo != null) {
                return false;
            }

            // Same rule as CanSummonHero, using the tactic table's ItemID.
            Data_SkillTactic tactic = DataManager.Data_SkillTactic.Find(id);
            if(tactic == null) {
                return false;
            }

            int needCount = tactic.ItemCount;
            int currentCount = Mathf.Min(needCount, NetDataContainer.GetItemCount(tactic.ItemID));
            if(currentCount < needCount) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 스테이지가 잠겨있는지 여부
        /// </summary>
        public static bool IsStageLock(int indun, int stage)
        {
            // Stage 1 of dungeon 1 is open before any table or save data is consulted.
            if (indun == 1 && stage == 1) {
                return false;
            }

            // A dungeon missing from the table counts as locked.
            Data_StageInstanceDungeon data = DataManager.Data_StageInstanceDungeon.Find(indun, false);
            if(data == null) {
                return true;
            }

            Data_StageInstanceDungeon limitData = null;
            // A LimitClearDungeonId above zero names a prerequisite dungeon; otherwise limitData
            // stays null.
            if(data.LimitClearDungeonId > 0) {
                limitData = DataManager.Data_StageInstanceDungeon.Find(data.LimitClearDungeonId);
            }

            IndunInfo currentInfo = NetDataContainer.GetIndunInfo(indun);
            IndunInfo limitInfo = NetDataContainer.GetIndunInfo(data.LimitClearDungeonId);

            ///////////////////////////////////////////////////
            // 잠겨있지 않은 경우
            ///////////////////////////////////////////////////
            if (data.DungeonType == DungeonType.Tutorial || indun == 1) {
                return false;
            }

            StageInfo currentStageInfo = null;
            // Any recorded normal-stage entry for this stage, cleared or not, means the stage is
            // open.
            if (currentInfo != null) {
                currentStageInfo = currentInfo.GetStageInfo(stage, false);
                if (currentStageInfo != null) {
                    return false;
                }
            }

            // 첫시작이 아닌데 마지막
            if (currentInfo != null) {
                // With a record for this dungeon, stage 1 is open, and any later stage opens once
                // the stage before it has been cleared at least once. For example, stage 4 needs
                // stage 3's TotalStageClearCount above zero.
                if(stage == 1) {
                    return false;
                }

                var previousStage = currentInfo.GetStageInfo(stage - 1, false);
                if (previousStage != null && previousStage.TotalStageClearCount > 0) {
                    return false;
                }
                else {
                    return true;
                }
            }

            // 첫걸음
            if (stage != 1) {
                return true;
            }

            if(limitInfo == null) {
                return true;
            }

            var previousInfo = limitInfo.GetStageInfo(limitData.StageCount, false);
            if (previousInfo != null && previousInfo.TotalStageClearCount >= 1) {
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// 인던이 맏겨있는지 여부
        /// </summary>
        public static bool IsInudnLock(int indun, bool checkExp)
        {
            if (indun == 1) {
                return false;
            }

            Data_StageInstanceDungeon data = DataManager.Data_StageInstanceDungeon.Find(indun);
            
            // With checkExp set, the summoner level derived from Exp must reach the dungeon's
            // LimitSummonerLv before anything else is checked.
            if(checkExp) {
                int summonerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
                if (summonerLv < data.LimitSummonerLv) {
                    return true;
                }
            }

            Data_StageInstanceDungeon limitData = null;
            IndunInfo limitInfo = null;
            IndunInfo currentInfo = NetDataContainer.GetIndunInfo(indun);
            
            if (data.LimitClearDungeonId > 0) {
                limitData = DataManager.Data_StageInstanceDungeon.Find(data.LimitClearDungeonId);
                limitInfo = NetDataContainer.GetIndunInfo(data.LimitClearDungeonId);
            }

            ///////////////////////////////////////////////////
            // 잠겨있지 않은 경우
            ///////////////////////////////////////////////////
            if (currentInfo != null) {
                return false;
            }

            // Without prerequisite progress the dungeon stays locked. This also covers dungeons
            // with no prerequisite, since limitInfo is then null.
            if (limitInfo == null || limitInfo.NormalStageInfoList.Count == 0) {
                return true;
            }
            
            // Taking the last list entry's ID as the stage reached assumes stages are added in
            // order. The dungeon opens when that equals the prerequisite's stage count and that
            // stage has been cleared.
            var lastStageInfo = limitInfo.NormalStageInfoList[limitInfo.NormalStageInfoList.Count - 1];
            int stageCount = lastStageInfo.ID;
            // Example: a prerequisite with StageCount 10 whose last entry has ID 10 and a clear
            // count of 1 unlocks this dungeon; a last entry with ID 9 leaves it locked.
            if (limitData.StageCount == stageCount && lastStageInfo.TotalStageClearCount > 0) {
                return false;
            }

            return true;
        }
    }
}
