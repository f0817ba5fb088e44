/*
 * Serializable tables of integer resource IDs for in-game sounds, effects and damage texts, plus a
 * per-level record of three body effect IDs for heroes. Both classes are plain field holders read
 * by other code. Only the damage text IDs and the last two sound IDs have non-zero defaults.
 */
using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class InGameEffectList
    {
        /// <summary>
        /// Every Sound_ and Effec_ field here defaults to 0 unless serialized data sets it.
        /// </summary>
        public int Sound_Stage_Clear ;
        public int Sound_Stage_Fail ;
        public int Sound_Mail_Item_Get;
        public int Sound_Hero_Heal ;
        public int Sound_Hero_Gear_Enchant ;
        public int Sound_Item_Purchase ;
        public int Sound_Quest_Complete ;
        public int Sound_Save_Man ;
        public int Sound_Save_Lady ;
        public int Sound_Gasha_NStart ;
        public int Sound_Gasha_NOpen;
        public int Sound_Gasha_AStart;
        public int Sound_Gasha_AOpen;
        public int Sound_Gasha2X_NStart ;
        public int Sound_Gasha2X_NOpen;
        public int Sound_Gasha2X_NFail ;
        public int Sound_Gasha2X_AStart;
        public int Sound_Gasha2X_AOpen;
        public int Sound_Gasha2X_AFail;
        public int Sound_Hero_LevelUp ;
        public int Sound_Tactic_LevelUp ;
        public int Sound_Hero_Enter ;
        public int Sound_Hero_Equip ;
        public int Sound_Tactic_Equip ;
        public int Sound_Hero_Enchant;
        public int Sound_Tactic_Enchant;
        public int Sound_Hero_Summon;
        public int Sound_Tactic_Summon;
        public int Sound_Item_Sell;
        public int Sound_Deck_Unlock ;
        public int Sound_Bonus_Reward_Start ;
        public int Sound_Bonus_Reward_Open ;
        public int Sound_Scene_Change ;
        public int Sound_Rune_Equip ;
        public int Sound_Rune_Equip_Big ;
        public int Sound_Rune_Remove;
        public int Sound_Rune_Bingo;

        public int Effec_HeroEnter ;
        public int Effec_HeroLevelUp ;
        public int Effec_HeroSkillOn ;
        public int Effec_HeroReincarnation ;
        public int Effect_HeroSupportTeam;
        /// <summary>
        /// The only non-ID field in this class, a color placed next to Effect_HeroSupportTeam.
        /// </summary>
        public Color Color_HeroSupportTeam;
        public int Effect_ExploreMonsterRegen;

        /// <summary>
        /// Ally and enemy damage text share one default ID, and so do both critical variants, so
        /// changing one field does not change its partner.
        /// </summary>
        public int Text_Dam_Ally = 10001 ;
        public int Text_Dam_Enemy = 10001 ;
        public int Text_Dam_Critical_Ally =10002 ;
        public int Text_Dam_Critical_Enemy = 10002 ;
        public int Text_Heal  = 10004 ;
        public int Text_Avoid = 10007 ;

        /// <summary>
        /// Both fields default to the same ID, 64.
        /// </summary>
        public int Sound_PickItem = 64;
        public int Sound_Finish = 64;
    }

    /// <summary>
    /// 히어로 레벨별 몸에 표시되는 이펙트.
    /// </summary>
    [Serializable]
    public class InGame_HeroLvEffect
    {
        /// <summary>
        /// 해당 레벨에 적용되는 이펙트.
        /// </summary>
        public int Lv;
        /// <summary>
        /// 몸 하단에 나타는 이펙트
        /// </summary>
        public int Res_EffectBottom;
        /// <summary>
        /// 몸 중앙에 나타나는 이펙트
        /// </summary>
        public int Res_EffectCenter;
        /// <summary>
        /// 머리쪽에 나타나는 이펙트.
        /// </summary>
        public int Res_EffectHead;

    }
}
