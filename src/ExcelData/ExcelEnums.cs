/*
 * Enumerations for game data categories: quest objectives and types, skills, stats, targeting,
 * teleports, time events, tooltips, treasures and unit skills. They hold no logic. Apart from the
 * explicit TreasureType members, every member takes its value by position starting at 0, so
 * inserting or reordering members changes the integer of each later member.
 */
namespace ExcelData
{
    /// <summary>
    /// Member names carry a Daily_ or Achievement_ prefix, or are Book_Collect and Guide, matching
    /// the four QuestType names.
    /// </summary>
    public enum QuestObjectiveType
    {
        Daily_DungeonNormalStageClearCount,
        Daily_DungeonHellModeStageClearCount,
        Daily_SpecialDungeonStageClearCount,
        Daily_HeroLevelUp,
        Daily_TacticLevelUpCount,
        Daily_EquipmentEnchantCount,
        Daily_TreasureCount,
        Daily_CoinBuyCount,
        Daily_HpHealCount,
        Daily_Friend_SendGift,
        Achievement_HeroCount,
        Achievement_HeroCountByLv,
        Achievement_HeroCountByReincanation,
        Achievement_HeroReincanationCount,
        Achievement_HeroAwakeCount,
        Achievement_EquipEnchantCount,
        Achievement_TacticCount,
        Achievement_TacticCountByLv,
        Achievement_BattleDeckCount,
        Achievement_NormalDungeonUnlockCount,
        Achievement_NormalDungeonStageClearCount,
        Achievement_NormalDungeonFirstClearCount,
        Achievement_HellDungeonStageClearCount,
        Achievement_SpecialDungeonStageClearCount,
        Achievement_TreasureCount,
        Achievement_ShopBuyCount,
        Achievement_Friend_SendGift,
        Achievement_Friend_Recall,
        Book_Collect,
        Guide,
    }

    public enum QuestType
    {
        Daily,
        Achievement,
        Book,
        Guide,
    }

    public enum ReincarnationPassiveType
    {
        Offensive,
        Defensive,
        Util,
    }

    public enum ShopType
    {
        Normal,
        CampEvent,
    }

    public enum SkillType
    {
        Unit,
        Tactic,
        DotSkill,
        EndBuffSkill,
        ExtDamageSkill,
        EquipPassive,
    }

    public enum StageType
    {
        Normal,
        Boss,
    }

    public enum StatType
    {
        GRO_SPEED,
        GRO_POWER,
        GRO_DEFENCE,
        GRO_LUCK,
        GRO_MAGIC,
        SPEED,
        POWER,
        DEFENCE,
        LUCK,
        MAGIC,
        PSD,
        ARM,
        MGD,
        MGR,
        HP,
        CRI,
        HPR,
        ATTD,
        ACT,
        MS,
        RGT,
        IDR,
        /// <summary>
        /// MAX comes after the 22 stats, so its value is 22, the stat count.
        /// </summary>
        MAX,
    }

    public enum TargetSelectType
    {
        /// <summary>
        /// Random is 0, so it is also the default value of this type.
        /// </summary>
        Random,
        HpLow,
        HpHeigh,
        Far,
        Near,
        StatLow,
        StatHeigh,
        PosFromUnit,
    }

    public enum TargetTeamType
    {
        Ally,
        Enemy,
        Both,
    }

    public enum TargetingType
    {
        Targeting,
        NoneTargeting,
    }

    public enum TeleportType
    {
        /// <summary>
        /// None is 0, so an unset TeleportType field or default(TeleportType) reads as None.
        /// </summary>
        None,
        GoTarget,
        Switch,
    }

    public enum TimeEventType
    {
        Coin2X,
        Item2X,
        ShopSale,
    }

    /// <summary>
    /// BattlePower takes 0, so each stat name here is one higher than in StatType: GRO_SPEED is 1
    /// here and 0 there, and IDR is 22 against 21. Converting between the two by integer needs that
    /// shift.
    /// </summary>
    public enum TooltipType
    {
        BattlePower,
        GRO_SPEED,
        GRO_POWER,
        GRO_DEFENCE,
        GRO_LUCK,
        GRO_MAGIC,
        SPEED,
        POWER,
        DEFENCE,
        LUCK,
        MAGIC,
        PSD,
        ARM,
        MGD,
        MGR,
        HP,
        CRI,
        HPR,
        ATTD,
        ACT,
        MS,
        RGT,
        IDR,
        Damage,
        Cooltime,
        HpHeal,
        CooltimeReduce,
        Restraint,
        Stun,
        AirBorne,
        Silence,
        BossAurora,
        PhysicImmune,
        MagicImmune,
        Invincible,
        Confuse,
        Terror,
        Provoke,
    }

    /// <summary>
    /// Normal and Premium are 0 and 1. The other members take their values from Const, which must
    /// be integer compile-time constants, and any repeated value makes two names aliases of one
    /// number.
    /// </summary>
    public enum TreasureType
    {
        Normal,
        Premium,
        Free_Normal = Const.ID_TREASURE_NORMAL_FREE,
        Coin_Normal1 = Const.ID_TREASURE_NORMAL_1,
        Coin_Normal10 = Const.ID_TREASURE_NORMAL_2,
        Hammer_Normal = Const.ID_TREASURE_NORMAL_3,
        Free_Advanced = Const.ID_TREASURE_ADVANCED_FREE,
        Ruby_Advanced1 = Const.ID_TREASURE_ADVANCED_1,
        Ruby_Advanced10 = Const.ID_TREASURE_ADVANCED_2,
        Hammer_Advanced = Const.ID_TREASURE_ADVANCED_3,
    }

    public enum UnitSkillType
    {
        UnitBasic,
        UnitActive,
        UnitPassive,
        UnitDefault,
    }
}
