/*
 * Holds client-side compile-time constants: slot and count limits, level caps, durations in
 * seconds, default levels and grades, numeric table IDs and push message text keys. Because each
 * member is a const, its value is copied into every caller when that caller is compiled, so
 * changing one means rebuilding every assembly that references it. The ID groups are independent
 * and reuse numbers, such as 10000 for both the arena dungeon and the HP recharge package, and
 * 80000 for both the tutorial dungeon and the ruby UI item, so an ID is only meaningful within its
 * own group.
 */
using ExcelData;

namespace ExcelData
{
    /// <summary>
    /// 클라이언트에서만 사용하는 상수들.
    /// 서버와 연결된 값은 Data_GameSetting 를 이용할 것.
    /// Data_GameSetting에 추가한 후 GameSetting enun 을 참고.
    /// </summary>
    public static class Const
    {
        public const int CLIENT_MAJOR_VERSION = 1;


        // 클라에서만 사용하는 상수 정의 (서버에서도 사용할 상수는 GameSetting으로)
        public const int MAX_BATTLEDECK_SLOT = 3;
        public const int MAX_SLOT_HERO = 4;
        public const int MAX_SLOT_HERO_SKILL = 5;
        public const int MAX_SLOT_HERO_EQUIP = 4;
        public const int MAX_SLOT_TACTIC = 4;
        public const int MAX_SLOT_RUNE = 9;
        public const int MAX_COUNT_RUNE = 10;
        public const int MAX_HERO_AWAKE = 5;
        public const int MAX_HERO_EQUIP_PROMOTION = 5;
        public const int MAX_SUMMONER_LEVEL = 99;
        public const int MAX_HERO_LEVEL = 99;
        public const int MAX_HERO_REINCARNATION = 5;
        public const int MAX_MONSTER_LEVEL = 200;
        public const int MAX_ITEMCOUNT = 999;
        public const int MAX_FRIENDCOUNT = 30;
        public const int MAX_STAGECLEAR_ITEM_COUNT = 8;
        public const int MAX_STAGECLEAR_BONUSITEM_CHECK_COUNT = 3;
        public const int MAX_InvenTabItemCount = 250;



        /// <summary>
        /// Each duration builds on the one before it: 60 = 60 × 1, 3600 = 60 × 60, 86400 = 24 ×
        /// 3600, and 604800 = 7 × 86400.
        /// </summary>
        public const int TIME_SECS = 1;
        public const int TIME_MIN_SECS = 60; // 60s
        public const int TIME_HOUR_SECS = 3600; // 60m
        public const int TIME_DAY_SECS = 86400;
        public const int TIME_WEEK_SECS = 604800;
        

        public const int LVSTAT_LEVEL_TERM = 10;

        // 보물상자 획득 수치는 지금은 하드코딩 형태로 계속 사용할 예정 (잘 변동이 없다 생각되기 때문에)
        public const int TREASURE_ITEM_COUNT = 10;
        /// <summary>
        /// The treasure amount and double-chance limits are percentages, with 1 as the minimum and
        /// 100 as the maximum.
        /// </summary>
        public const int TREASURE_ITEM_MAX_PER = 100;
        public const int TREASURE_ITEM_MIN_PER = 1;
        public const int TREASURE_DOUBLE_CHANCE_MAX_PER = 100;
        public const int TREASURE_DOUBLE_CHANCE_MIN_PER = 1;
        



        public const int DEFAULT_ITEM_GRADE = 0;
        public const int DEFAULT_RUNE_GRADE = 1;

        public const int DEFAULT_HERO_LV = 1;
        public const int DEFAULT_HERO_AWAKE_COUNT = 1;
        public const int DEFAULT_HERO_EQUIP_GRADE = 0;

        public const int DEFAULT_TACTIC_LV = 1;
        public const int DEFAULT_TACTIC_ENCHANT_GRADE = 1;


        public const int UNLOCK_HERODECK_0 = 0;
        public const int UNLOCK_HERODECK_1 = 1;
        public const int UNLOCK_HERODECK_2 = 2;


        public const int ID_INDUN_ARENA = 10000;
        public const int ID_INDUN_ARENA_STAGE = 1;

        public const int ID_INDUN_BURNING = 1;
        public const int ID_INDUN_FARMING = 30000;
        public const int ID_INDUN_TUTORIAL = 80000;

        /// <summary>
        /// The ruby and hammer IDs sit next to each other (80000 to 80003), while the coin ID
        /// stands apart at 90000.
        /// </summary>
        public const int ID_UI_ITEM_COIN = 90000;
        public const int ID_UI_ITEM_RUBY = 80000;
        public const int ID_UI_ITEM_ADVANCED_HAMMER = 80003;
        public const int ID_UI_ITEM_NORMAL_HAMMER = 80002;
        public const int ID_UI_ITEM_HPCOUNT = 80001;

        public const int ID_SHOP_NORMAL = 1;
        public const int ID_SHOP_CAMP = 2;

        public const int ID_SHOPITEMLIST_FIRSTBUY = 1000;

        public const int ID_PACKAGEITEM_HP_RECHARGE = 10000;

        /// <summary>
        /// The normal treasure IDs run from 1 to 4 and the advanced ones from 11 to 14; the FREE
        /// entry is first in each run.
        /// </summary>
        public const int ID_TREASURE_NORMAL_FREE = 1;
        public const int ID_TREASURE_NORMAL_1 = 2;
        public const int ID_TREASURE_NORMAL_2 = 3;
        public const int ID_TREASURE_NORMAL_3 = 4;


        public const int ID_TREASURE_ADVANCED_FREE = 11;
        public const int ID_TREASURE_ADVANCED_1 = 12;
        public const int ID_TREASURE_ADVANCED_2 = 13;
        public const int ID_TREASURE_ADVANCED_3 = 14;

        public const int ID_USER_SETTING = 1;


        /// <summary>
        /// The quest guide IDs are not contiguous (4004, 4007 and 4009 are absent), so code must
        /// not walk them as a range.
        /// </summary>
        public const int ID_QUEST_GUIDE_TREASURE = 4001;
        public const int ID_QUEST_GUIDE_BUYSHOPITEM = 4002;
        public const int ID_QUEST_GUIDE_COLLECT = 4003;
        public const int ID_QUEST_GUIDE_MINING = 4005;
        public const int ID_QUEST_GUIDE_DECK_UNLOCK = 4006;
        public const int ID_QUEST_GUIDE_FARMING = 4008;
        public const int ID_QUEST_GUIDE_HERO_REINCARNATION = 4010;
        public const int ID_QUEST_GUIDE_HELLMODE = 4011;
        public const int ID_QUEST_GUIDE_HERO_RUNESETTING = 4012;

        /// <summary>
        /// These keys have the same IDS_ form that DataManager.GetString takes elsewhere. Each
        /// title and message pair shares a number suffix, and suffix 2 is not used.
        /// </summary>
        public const string ID_PUSH_HP_FULLCHARGED_TITLE = "IDS_PUSHMESSAGE_title_1";
        public const string ID_PUSH_HP_FULLCHARGED_MESSAGE = "IDS_PUSHMESSAGE_text_1";
        public const string ID_PUSH_TACTIC_RESEARCH_TITLE = "IDS_PUSHMESSAGE_title_3";
        public const string ID_PUSH_TACTIC_RESEARCH_MESSAGE = "IDS_PUSHMESSAGE_text_3";
        public const string ID_PUSH_HERO_REBIRTH_TITLE = "IDS_PUSHMESSAGE_title_4";
        public const string ID_PUSH_HERO_REBIRTH_MESSAGE = "IDS_PUSHMESSAGE_text_4";
        public const string ID_PUSH_FARMING_COMPLETE_TITLE = "IDS_PUSHMESSAGE_title_5";
        public const string ID_PUSH_FARMING_COMPLETE_MESSAGE = "IDS_PUSHMESSAGE_text_5";

        public const int MAX_TUTORIALSTEP = 15;

        /// <summary>
        /// These are written as the literal 86400, which equals TIME_DAY_SECS but is not derived
        /// from it. Editing TIME_DAY_SECS will not change them.
        /// </summary>
        public const int SALE_EVENTSHOP_REFRESH_TIMESEC = 86400;
        public const int BASIS_DURAION_PERIOD_TIME_SEC = 86400;

        public const int ARENA_ENTER_RESTRICT_TIME_SEC = 4;
        public const int ARENA_RANK_REWARD_CALCULATE_TIME_SEC = 1;            // 아레나 랭킹 보상이 정상동작하는지 시간 체크
        public const int ARENA_RANK_REWARD_SAVE_TIME_SEC = 86400;              // 아레나 랭킹 보상 유지 시간
        /// <summary>
        /// 180 seconds is three minutes.
        /// </summary>
        public const int ARENA_PLAY_TIME_SEC = 180; //  아레나 한번 플레이하는데 걸리는 시간
    }
}
