/*
 * Converts the remaining wait of a timed action into a ruby price for finishing it at once. Each
 * method takes the current UTC time as Unix seconds through UnixDateTimeHelper with
 * DataManager.GMT. It divides the seconds left by the full duration from the game data, then
 * scales a configured full price by that fraction and rounds up.
 */
using System;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace NetCommon
{
    public static class PriceChecker
    {
        public static int GetRegenPrice(HeroInfo heroInfo)
        {
            Int64 nowLong = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
            // Example: 300 seconds left of a 1200-second regen gives per 0.25. With a configured
            // price of 100, the result is CeilToInt(25) = 25. Once the time has passed, per clamps
            // to 0 and the floor below lifts the price to 1.
            float leftLong = heroInfo.RebirthTimeSec - nowLong;
            float totalLong = HeroStat.HeroRegenTime(heroInfo.ID, heroInfo.LV, heroInfo.Reincarnation);
            float per = leftLong / totalLong;
            per = Mathf.Clamp(per, 0f, 1f);
            int userRuby = NetDataContainer.UserInfo.Ruby;
            int price = int.Parse(DataManager.Data_Config_Price.Find(PriceConfig.Character_DirectRegen).Price);
            price = Mathf.CeilToInt(per * price);
            if (price < 1) {
                price = 1;
            }
            return price;
        }

        public static int GetReincarnationPrice(HeroInfo heroInfo)
        {
            // Time and cost come from the row for the next reincarnation step, Reincarnation + 1,
            // not the current one.
            Data_ReincarnationHero data = DataManager.Data_ReincarnationHero.Find(new ExcelData.TwoKey(heroInfo.ID, heroInfo.Reincarnation + 1));
            Int64 nowLong = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
            float leftLong = heroInfo.ReincarnationExpireTimeSec - nowLong;
            float totalLong = data.DurationSec;
            float per = leftLong / totalLong;
            int userRuby = NetDataContainer.UserInfo.Ruby;
            int price = data.Direct_PriceRuby;
            price = Mathf.CeilToInt(per * price);
            return price;
        }

        public static int GetTacticReserachPrice(TacticInfo tacticInfo)
        {
            // Research time and completion cost belong to the level being researched, LV + 1.
            Data_LvStatTacticSkill nextLvStatInfo = LvStatCalculator.Data_LvStatTacticSkill(tacticInfo.ID, tacticInfo.LV + 1);
            Int64 nowLong = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
            float leftLong = tacticInfo.LevelUpCompleteTimeSec - nowLong;
            float totalLong = nextLvStatInfo.ResearchTime;
            float per = leftLong / totalLong;
            int userRuby = NetDataContainer.UserInfo.Ruby;
            int price = nextLvStatInfo.Research_CompleteRuby;
            price = Mathf.CeilToInt(per * price);
            return price;
        }
        
        public static int GetFarmingCompletePrice(FarmingInfo farmingInfo, Data_StageInfo_Farming data)
        {
            Int64 nowLong = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
            float leftLong = farmingInfo.ExpireTimeSec - nowLong;
            // Duration_Min is in minutes, so 30 becomes 1800 seconds to match ExpireTimeSec minus
            // now.
            float totalLong = data.Duration_Min * 60;
            float per = leftLong / totalLong;
            int userRuby = NetDataContainer.UserInfo.Ruby;
            int price = data.DirectComplete_Ruby;
            price = Mathf.CeilToInt(per * price);
            return price;
        }
    }
}
