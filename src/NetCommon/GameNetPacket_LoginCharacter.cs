/*
 * Defines the server-to-client response packets for hero, initial loading, inventory, mail, quest,
 * recharge and rune requests as plain data holders with no logic beyond one lookup. Each packet
 * class passes its own PacketType to the HTTP_S2C_PacketBase constructor and sets ErrorCodeEnum to
 * Success, so a handler reporting failure has to overwrite it after construction. Data lives in
 * public fields with one- to three-character names, and Json.NET writes those names as the JSON
 * keys. The readable wrapper properties marked JsonIgnore read and write the same fields but add
 * no keys. MailInfo does not derive from the packet base and travels inside S2C_Mail_List.
 */
using System;
using System.Collections.Generic;
using NetCommon;

namespace NetCommon
{
    #region Hero_
    /// <summary>
    /// Response to a hero summon with three payload fields under the keys c, g and i. Item is
    /// documented as used only for a duplicate hero, but the field is written whether or not that
    /// happened, so the client needs another signal to know the item applies.
    /// </summary>
    [Serializable]
    public class S2C_Hero_Create : HTTP_S2C_PacketBase
    {
        /// <summary>
        /// Key c holds the coin balance in most packets here, but short keys are only unique within
        /// one class: g, r, h and i mean different things from packet to packet, so always read a
        /// key together with the packet type.
        /// </summary>
        public int c;
        /// <summary>
        /// The HeroInfo and ItemInfo initializers keep Hero and Item non-null on a new packet, so
        /// server code can fill their members without allocating first. A JSON body that lacks g or
        /// i leaves these empty defaults in place rather than null.
        /// </summary>
        public HeroInfo g = new HeroInfo();
        public ItemInfo i = new ItemInfo();
        /// <summary>
        /// The base constructor receives PacketType.Hero_Create to tag the response. Every
        /// constructor in this file follows the same two steps: type tag first, then ErrorCodeEnum
        /// set to Success.
        /// </summary>
        public S2C_Hero_Create() : base(PacketType.Hero_Create)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 소환된 영웅 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public HeroInfo Hero { get { return g; } set { g = value; } }
        /// <summary>
        /// 보유하고 있는 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 중복된 영웅일 경우 등급 상승 템을 지급한다.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ItemInfo Item { get { return i; } set { i = value; } }
    }
    /// <summary>
    /// Sent when a hero dies: the hero in h and, in r, the number of seconds after which its health
    /// is full again.
    /// </summary>
    [Serializable]
    public class S2C_Hero_Death : HTTP_S2C_PacketBase
    {
        public int h;
        /// <summary>
        /// A long rather than an int, like every seconds-based time in this file. The same key r
        /// holds a ruby count in the level-up and rebirth packets.
        /// </summary>
        public long r;
        public S2C_Hero_Death() : base(PacketType.Hero_Death)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 체력 최대치가 되는 초단위 시간
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long HpFullTimeSec { get { return r; } set { r = value; } }
    }
    /// <summary>
    /// Equipment enchant result. The daily enchant count rides in t3 next to the new state, so the
    /// client can refresh its counter from this response; login delivers the same counter in
    /// S2C_InitializeLoading.m3.
    /// </summary>
    [Serializable]
    public class S2C_Hero_EquipmentEnchant : HTTP_S2C_PacketBase
    {
        public int h;
        public int e;
        /// <summary>
        /// Key g is the enchant grade here, while in S2C_Hero_Create it is a whole HeroInfo object.
        /// </summary>
        public int g;
        public int c;
        public int t3;
        /// <summary>
        /// Starts as an empty list, not null. An empty list after deserialization means no items
        /// were reported as used up.
        /// </summary>
        public List<ItemInfo> i = new List<ItemInfo>();
        public S2C_Hero_EquipmentEnchant() : base(PacketType.Hero_EquipmentEnchant)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 강화대상 Equip ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int EquipID { get { return e; } set { e = value; } }
        /// <summary>
        /// 강화 성공한 등급
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int EnchantGrade { get { return g; } set { g = value; } }
        /// <summary>
        /// 보유하고 있는 coin
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 강화로 인해 사용된 증표 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<ItemInfo> ItemInfoList { get { return i; } set { i = value; } }
        /// <summary>
        /// 일일 정보 추가됨
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_EquipmentEnchantCount { get { return t3; } set { t3 = value; } }

    }
    /// <summary>
    /// Equipment promotion result. vd is an int slot index with no range check in this class, so
    /// whatever range it has comes from the code that fills it.
    /// </summary>
    [Serializable]
    public class S2C_Hero_EquipmentPromotion : HTTP_S2C_PacketBase
    {
        public int h;
        public int vd;
        public int c;
        public S2C_Hero_EquipmentPromotion() : base(PacketType.Hero_EquipmentPromotion)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 승급된 장비는 몇번째 슬롯인가
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int EquipPromotionIndex { get { return vd; } set { vd = value; } }
        /// <summary>
        /// 보유하고 있는 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int Coin { get { return c; } set { c = value; } }
    }
    /// <summary>
    /// Heal response. It carries the healed amount, the remaining heal charges, the countdown to
    /// the next charge and both the daily and cumulative heal counters, so one response refreshes
    /// all heal state on the client.
    /// </summary>
    [Serializable]
    public class S2C_Hero_HpHeal : HTTP_S2C_PacketBase
    {
        public int h;
        public int p;
        public int k;
        /// <summary>
        /// The same seconds countdown is sent as nhp in S2C_InitializeLoading and as h in
        /// S2C_Recharge_HpByTime, each under a different key.
        /// </summary>
        public long bd;
        public int j;
        /// <summary>
        /// Here i is an int counter, while in several other packets i is a List of ItemInfo. The
        /// JSON shape under i therefore depends on which packet is being read.
        /// </summary>
        public int i;
        public S2C_Hero_HpHeal() : base(PacketType.Hero_HpHeal)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 회복된 체력량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HP { get { return p; } set { p = value; } }
        /// <summary>
        /// 남은 체력 회복 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int RemainHpCount { get { return k; } set { k = value; } }
        /// <summary>
        /// 다음 체력 회복전까지 남은 초단위 시간
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long NextHpRechargeTimeSec { get { return bd; } set { bd = value; } }
        /// <summary>
        /// 일일 정보 추가됨
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_HpHealCount { get { return j; } set { j = value; } }
        /// <summary>
        /// 누적 정보 추가됨
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Total_HpHealCount { get { return i; } set { i = value; } }
    }
    /// <summary>
    /// Level-up result. The property notes describe Coin and Ruby as balances held after the
    /// level-up, not as amounts spent. t3 carries the same daily counter that login sends as m1.
    /// </summary>
    [Serializable]
    public class S2C_Hero_LevelUp : HTTP_S2C_PacketBase
    {
        public int h;
        /// <summary>
        /// d is the final level, not the number of levels gained. A multi-level request still
        /// reports one number.
        /// </summary>
        public int d;
        public int c;
        public int r;
        public int t3;
        public S2C_Hero_LevelUp() : base(PacketType.Hero_LevelUp)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 영웅 최종 레벨
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Lv { get { return d; } set { d = value; } }
        /// <summary>
        /// 현재 소지중인 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 현재 소지중인 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        /// <summary>
        /// 일일 영웅 레벨업 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_HeroLevelUp { get { return t3; } set { t3 = value; } }
    }
    /// <summary>
    /// Ruby-paid rebirth: the same fields as S2C_Hero_RebirthByTime plus the ruby balance in r.
    /// </summary>
    [Serializable]
    public class S2C_Hero_RebirthByRuby : HTTP_S2C_PacketBase
    {
        public int h;
        public int p;
        public int r;
        public S2C_Hero_RebirthByRuby() : base(PacketType.Hero_RebirthByRuby)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 지급된 체력 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HP { get { return p; } set { p = value; } }
        /// <summary>
        /// 소지한 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
    }
    /// <summary>
    /// Time-based rebirth. It carries only the hero and the granted HP, with no currency field.
    /// </summary>
    [Serializable]
    public class S2C_Hero_RebirthByTime : HTTP_S2C_PacketBase
    {
        public int h;
        public int p;
        public S2C_Hero_RebirthByTime() : base(PacketType.Hero_RebirthByTime)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 지급된 체력 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HP { get { return p; } set { p = value; } }
    }
    /// <summary>
    /// Ruby-paid reincarnation. g, g2 and c2 hold the count, the level after reset and the chosen
    /// passive skill, the same keys both reincarnation-complete packets use, so a client can parse
    /// those three values the same way in all three classes.
    /// </summary>
    [Serializable]
    public class S2C_Hero_ReincarnationByRuby : HTTP_S2C_PacketBase
    {
        public int h;
        /// <summary>
        /// Key hp is spelled out, unlike most keys here. It holds the HP granted, not the hero's
        /// current HP.
        /// </summary>
        public int hp;
        public int g;
        public int g2;
        public int c2;
        /// <summary>
        /// c4 is documented as rubies consumed, while Ruby in the rebirth and level-up packets is
        /// documented as a held balance. The property name is the same, but the meaning differs.
        /// </summary>
        public int c4;
        public S2C_Hero_ReincarnationByRuby() : base(PacketType.Hero_ReincarnationByRuby)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 지급된 체력 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroHP { get { return hp; } set { hp = value; } }
        /// <summary>
        /// 영웅의 환생 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ReincarnationCount { get { return g; } set { g = value; } }
        /// <summary>
        /// 초기화 후 영웅 Level
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroLv { get { return g2; } set { g2 = value; } }
        /// <summary>
        /// 선택된 환생스킬 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroPassiveID { get { return c2; } set { c2 = value; } }
        /// <summary>
        /// 소모한 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return c4; } set { c4 = value; } }
    }
    /// <summary>
    /// Starts a timed reincarnation. Instead of the count and level it returns d4, the completion
    /// time in seconds, and h2, the passive skill held in the meantime; the count and level appear
    /// in S2C_Hero_ReincarnationCompleteByTime.
    /// </summary>
    [Serializable]
    public class S2C_Hero_ReincarnationByTime : HTTP_S2C_PacketBase
    {
        public int h;
        public int hp;
        public long d4;
        /// <summary>
        /// The passive skill travels under h2 here but under c2 in the other reincarnation packets,
        /// so the same value has two keys.
        /// </summary>
        public int h2;
        public S2C_Hero_ReincarnationByTime() : base(PacketType.Hero_ReincarnationByTime)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 지급된 체력 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroHP { get { return hp; } set { hp = value; } }
        /// <summary>
        /// 환생 완료 타임( 초단위 )
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long ExpiretimeSec { get { return d4; } set { d4 = value; } }
        /// <summary>
        /// 고용되어 있는 환생 스킬
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SelectedPassiveSkill { get { return h2; } set { h2 = value; } }
    }
    /// <summary>
    /// Ruby-paid completion. Its fields match S2C_Hero_ReincarnationByRuby except that no HP amount
    /// is included.
    /// </summary>
    [Serializable]
    public class S2C_Hero_ReincarnationCompleteByRuby : HTTP_S2C_PacketBase
    {
        public int h;
        public int g;
        public int g2;
        public int c2;
        public int c4;
        public S2C_Hero_ReincarnationCompleteByRuby() : base(PacketType.Hero_ReincarnationCompleteByRuby)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 영웅의 환생 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ReincarnationCount { get { return g; } set { g = value; } }
        /// <summary>
        /// 초기화 후 영웅 Level
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroLv { get { return g2; } set { g2 = value; } }
        /// <summary>
        /// 선택된 환생스킬 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroPassiveID { get { return c2; } set { c2 = value; } }
        /// <summary>
        /// 소모한 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return c4; } set { c4 = value; } }
    }
    /// <summary>
    /// Time-based completion. It has the same keys as the ruby-paid completion minus c4, so it
    /// carries no currency.
    /// </summary>
    [Serializable]
    public class S2C_Hero_ReincarnationCompleteByTime : HTTP_S2C_PacketBase
    {
        public int h;
        public int g;
        public int g2;
        public int c2;
        public S2C_Hero_ReincarnationCompleteByTime() : base(PacketType.Hero_ReincarnationCompleteByTime)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 영웅 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        /// <summary>
        /// 영웅의 환생 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ReincarnationCount { get { return g; } set { g = value; } }
        /// <summary>
        /// 초기화 후 영웅 Level
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroLv { get { return g2; } set { g2 = value; } }
        /// <summary>
        /// 선택된 환생스킬 Id
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroPassiveID { get { return c2; } set { c2 = value; } }
    }
    #endregion Hero_
    #region InitializeLoading_
    /// <summary>
    /// Full account state sent once at initial loading: scalar balances and counters plus one
    /// nested object per game system. Every nested member starts as a new empty instance, so a
    /// partly filled packet serializes empty objects instead of nulls, and the client can walk each
    /// list without null checks unless a setter assigns null.
    /// </summary>
    [Serializable]
    public class S2C_InitializeLoading : HTTP_S2C_PacketBase
    {
        public int e;
        /// <summary>
        /// n is the only string field in this packet and starts as null. This differs from the
        /// string fields in MailInfo and S2C_Mail_Read, which start as string.Empty, so an unset
        /// nickname serializes as JSON null.
        /// </summary>
        public string n;
        public int c;
        public int k;
        /// <summary>
        /// k and k2 are the two hammer balances. S2C_Mail_AcceptGift and the quest packets use the
        /// same keys for hammers granted.
        /// </summary>
        public int k2;
        public int r;
        /// <summary>
        /// jp is the held health count, the value that the recharge packets return as g and
        /// S2C_Mail_AcceptGift adds to as o.
        /// </summary>
        public int jp;
        /// <summary>
        /// Same seconds countdown that S2C_Hero_HpHeal sends as bd. A long keeps it consistent with
        /// the other time fields.
        /// </summary>
        public long nhp;
        public int t;
        /// <summary>
        /// The d-keys are only labels. d11 carries tactics between d2 and d3, and d4 is taken by no
        /// member of this class, so a new member only needs a key not already used within this
        /// class.
        /// </summary>
        public Treasure_Info d0 = new Treasure_Info();
        public Deck_InfoList d1 = new Deck_InfoList();
        public Hero_InfoList d2 = new Hero_InfoList();
        public Tactic_InfoList d11 = new Tactic_InfoList();
        public Indun_InfoList d3 = new Indun_InfoList();
        public Item_InfoList d5 = new Item_InfoList();
        public Quest_List d6 = new Quest_List();
        public Quest_DailyList d7 = new Quest_DailyList();
        /// <summary>
        /// The friend list uses key g, not a d-key like the other nested lists.
        /// </summary>
        public Friend_List g = new Friend_List();
        public int sr;
        /// <summary>
        /// d8 and d9 share the type ShopItemInfo. Only the key tells the normal shop from the event
        /// shop, and d10 holds the event shop's remaining seconds.
        /// </summary>
        public ShopItemInfo d8 = new ShopItemInfo();
        public ShopItemInfo d9 = new ShopItemInfo();
        public long d10;
        public _Event_Info c10 = new _Event_Info();
        /// <summary>
        /// The m-keys hold daily and achievement counters. m1, m3 and m4 carry the same counters
        /// that the level-up, enchant and coin-purchase responses return, so those responses can
        /// overwrite what login set.
        /// </summary>
        public int m1;
        public int m2;
        public int m3;
        public int m4;
        public int m5;
        public int m8;
        /// <summary>
        /// m11 is declared before m10. Json.NET writes fields in declaration order, so m11 appears
        /// before m10 in the output.
        /// </summary>
        public int m11;
        public int m10;
        public S2C_InitializeLoading() : base(PacketType.InitializeLoading)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 경험치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Exp { get { return e; } set { e = value; } }
        /// <summary>
        /// 소환사 이름
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string NickName { get { return n; } set { n = value; } }
        /// <summary>
        /// 보유하고 있는 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 보유하고 있는 일반 망치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int NormalHammer { get { return k; } set { k = value; } }
        /// <summary>
        /// 보유하고 있는 전설 망치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int AdvancedHammer { get { return k2; } set { k2 = value; } }
        /// <summary>
        /// 보유하고 있는 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        /// <summary>
        /// 보유하고 있는 체력 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HpCount { get { return jp; } set { jp = value; } }
        /// <summary>
        /// 체력이 채워지기까지 남은 초단위 시간
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long NextHpRechargeTimeSec { get { return nhp; } set { nhp = value; } }
        /// <summary>
        /// 튜토리얼 단계
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int TutorialStep { get { return t; } set { t = value; } }
        /// <summary>
        /// Several properties share their type's name, which C# allows. JsonIgnore keeps them from
        /// adding keys alongside d0 to d11.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Treasure_Info Treasure_Info { get { return d0; } set { d0 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Deck_InfoList Deck_InfoList { get { return d1; } set { d1 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Hero_InfoList Hero_InfoList { get { return d2; } set { d2 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Tactic_InfoList Tactic_InfoList { get { return d11; } set { d11 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Indun_InfoList Indun_InfoList { get { return d3; } set { d3 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Item_InfoList Item_InfoList { get { return d5; } set { d5 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Quest_List Quest_List { get { return d6; } set { d6 = value; } }
        /// <summary>
        /// Quest_DailyCompleteList wraps d7, whose type is Quest_DailyList. The property name and
        /// the type name differ, but both refer to the same field.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Quest_DailyList Quest_DailyCompleteList { get { return d7; } set { d7 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public Friend_List FriendInfo_List { get { return g; } set { g = value; } }
        /// <summary>
        /// 상점 리프레시 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ShopRefreshCount { get { return sr; } set { sr = value; } }
        /// <summary>
        /// 일반상점 보유정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ShopItemInfo Shop_NormalShopItemList { get { return d8; } set { d8 = value; } }
        /// <summary>
        /// 이벤트상점 보유정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ShopItemInfo Shop_EventShopItemList { get { return d9; } set { d9 = value; } }
        /// <summary>
        /// 이벤트상점 남은 시간
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long Shop_EventShopExpireTimeSec { get { return d10; } set { d10 = value; } }
        /// <summary>
        /// 이벤트 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public _Event_Info EventInfo { get { return c10; } set { c10 = value; } }
        /// <summary>
        /// 영웅승급 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_HeroLevelUp { get { return m1; } set { m1 = value; } }
        /// <summary>
        /// 전술 레벨업 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_TacticLevelUpCount { get { return m2; } set { m2 = value; } }
        /// <summary>
        /// 일일 강화 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_EquipmentEnchantCount { get { return m3; } set { m3 = value; } }
        /// <summary>
        /// 구매 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_CoinBuyCount { get { return m4; } set { m4 = value; } }
        /// <summary>
        /// 일일 증정 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_Friend_SendGift { get { return m5; } set { m5 = value; } }
        /// <summary>
        /// 업적 상점 구매 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Achievement_ShopBuyCount { get { return m8; } set { m8 = value; } }
        /// <summary>
        /// 업적 선물 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Achievement_Friend_Recall { get { return m11; } set { m11 = value; } }
        /// <summary>
        /// 업적 선물보내기 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Achievement_Friend_SendGift { get { return m10; } set { m10 = value; } }
    }
    #endregion InitializeLoading_
    #region Inventory_
    /// <summary>
    /// Item sale result. It echoes the sold item in g and returns the coin balance after the sale
    /// in c.
    /// </summary>
    [Serializable]
    public class S2C_Item_Sell : HTTP_S2C_PacketBase
    {
        public int c;
        public ItemInfo g = new ItemInfo();
        public S2C_Item_Sell() : base(PacketType.Item_Sell)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 판매한 아이템 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ItemInfo Info { get { return g; } set { g = value; } }
        /// <summary>
        /// 판매후 소지 중인 코인 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
    }
    #endregion Inventory_
    #region Mail_
    /// <summary>
    /// Mail gift acceptance. The documented amounts are what the mail granted. ss carries the
    /// serial number, of the same kind as MailInfo.s, that S2C_Mail_List.Find looks up.
    /// </summary>
    [Serializable]
    public class S2C_Mail_AcceptGift : HTTP_S2C_PacketBase
    {
        public int c;
        public int r;
        public int k;
        public int k2;
        public long ss;
        public int o;
        /// <summary>
        /// Granted items as a list that starts empty. A gift with only currency leaves it empty,
        /// not null.
        /// </summary>
        public List<ItemInfo> i = new List<ItemInfo>();
        public S2C_Mail_AcceptGift() : base(PacketType.Mail_AcceptGift)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 획득한 우편 시리얼 번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return ss; } set { ss = value; } }
        /// <summary>
        /// 지급된 코인 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 지급된 룬 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int NormalHammer { get { return k; } set { k = value; } }
        /// <summary>
        /// 지급된 전설 룬 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int AdvancedHammer { get { return k2; } set { k2 = value; } }
        /// <summary>
        /// 지급된 루비 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        /// <summary>
        /// 지급된 아이템 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<ItemInfo> Item { get { return i; } set { i = value; } }
        /// <summary>
        /// Wraps o, the health count granted by the gift, next to the currency amounts above.
        /// </summary>
        public int HpCount { get { return o; } set { o = value; } }
    }
    /// <summary>
    /// One mail entry inside S2C_Mail_List. It has no base class or PacketType, and the empty
    /// constructor leaves every number at zero and the flag at false, with an empty reward list and
    /// an empty title.
    /// </summary>
    [Serializable]
    public class MailInfo
    {
        public long s;
        /// <summary>
        /// t and td are seconds-based receive and removal times stored as long. Both stay 0 when
        /// the server does not set them.
        /// </summary>
        public long t;
        public long td;
        public int c;
        public int r;
        public int k;
        public int k2;
        public List<ItemInfo> i = new List<ItemInfo>();
        /// <summary>
        /// Starts as string.Empty, so Title is never null on a new entry.
        /// </summary>
        public string g = string.Empty;
        /// <summary>
        /// l is exposed as IsStringTable and sits with the title text g. S2C_Mail_Read pairs the
        /// same flag l with its body text v.
        /// </summary>
        public bool l;
        /// <summary>
        /// Here h is a health count, while in the hero packets h is a hero ID.
        /// </summary>
        public int h;
        public MailInfo()
        {
        }
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return s; } set { s = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public long ReceiveDateTimeSec { get { return t; } set { t = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public long RemoveDateTimeSec { get { return td; } set { td = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int NormalHammer { get { return k; } set { k = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int AdvancedHammer { get { return k2; } set { k2 = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsStringTable { get { return l; } set { l = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public string Title { get { return g; } set { g = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int HpCount { get { return h; } set { h = value; } }
        /// <summary>
        /// Nested enum of mail kinds with explicit values 0 through 7. Because the values are
        /// explicit, reordering or inserting members does not change the integer of an existing
        /// kind; a new kind needs an unused number.
        /// </summary>
        [System.Serializable]
        public enum Type : int
        {
            /// <summary>
            /// Notice has the value 0, the default for the enum, so an unset Type variable reads as
            /// Notice.
            /// </summary>
            Notice = 0,
            QuestReward = 1,
            ArenaReward = 2,
            AttendanceReward = 3,
            CouponReward = 4,
            EventReviewReward = 5,
            LoginEventReward = 6,
            FriendSendGift = 7,
        }
    }
    /// <summary>
    /// Mail list response. Its single field i holds the entries, starting as an empty list.
    /// </summary>
    [Serializable]
    public class S2C_Mail_List : HTTP_S2C_PacketBase
    {
        public List<MailInfo> i = new List<MailInfo>();
        public S2C_Mail_List() : base(PacketType.Mail_List)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        [Newtonsoft.Json.JsonIgnore]
        public List<MailInfo> InfoList { get { return i; } set { i = value; } }
        /// <summary>
        /// A linear scan through List.Find that returns the first MailInfo whose SN equals sn, or
        /// null when none match. With duplicate serial numbers only the first is returned, and the
        /// call throws if InfoList has been set to null.
        /// </summary>
        public MailInfo Find(long sn)
        {
            // The lambda parameter i is each MailInfo in the list, not the list field i of this
            // class.
            return InfoList.Find(i=>i.SN == sn);
        }
    }
    /// <summary>
    /// Body of one mail, read by serial number. l and v pair a flag with text, the way MailInfo
    /// pairs l with its title g.
    /// </summary>
    [Serializable]
    public class S2C_Mail_Read : HTTP_S2C_PacketBase
    {
        public long s;
        public bool l;
        public string v = string.Empty;
        public S2C_Mail_Read() : base(PacketType.Mail_Read)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 읽은 우편 시리얼 번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return s; } set { s = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsStringTable { get { return l; } set { l = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public string Text { get { return v; } set { v = value; } }
    }
    #endregion Mail_
    #region Quest_
    /// <summary>
    /// Quest completion with rewards and follow-up quests. Reward amounts use the same keys c, r, k
    /// and k2 as S2C_Mail_AcceptGift.
    /// </summary>
    [Serializable]
    public class S2C_Quest_Complete : HTTP_S2C_PacketBase
    {
        public int x;
        public int sx;
        public int c;
        public int r;
        public int k;
        public int k2;
        public List<ItemInfo> i = new List<ItemInfo>();
        /// <summary>
        /// Despite the property name NewQuestIDList, ii holds QuestInfo objects, not plain IDs. It
        /// starts as an empty list.
        /// </summary>
        public List<QuestInfo> ii = new List<QuestInfo>();
        public S2C_Quest_Complete() : base(PacketType.Quest_Complete)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 완료한 퀘스트 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get { return x; } set { x = value; } }
        /// <summary>
        /// 소환사 경험치 획득량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SummonerExp { get { return sx; } set { sx = value; } }
        /// <summary>
        /// 지급된 코인 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 지급된 일반 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int NormalHammer { get { return k; } set { k = value; } }
        /// <summary>
        /// 지급된 전설 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int AdvancedHammer { get { return k2; } set { k2 = value; } }
        /// <summary>
        /// 지급된 루비 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        /// <summary>
        /// 지급된 아이템 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public List<QuestInfo> NewQuestIDList { get { return ii; } set { ii = value; } }
    }
    /// <summary>
    /// Daily quest completion. It has the same keys as S2C_Quest_Complete except ii, so it carries
    /// no follow-up quests.
    /// </summary>
    [Serializable]
    public class S2C_Quest_Complete_Daily : HTTP_S2C_PacketBase
    {
        public int x;
        public int sx;
        public int c;
        public int r;
        public int k;
        public int k2;
        public List<ItemInfo> i = new List<ItemInfo>();
        public S2C_Quest_Complete_Daily() : base(PacketType.Quest_Complete_Daily)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 완료한 퀘스트 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get { return x; } set { x = value; } }
        /// <summary>
        /// 소환사 경험치 획득량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SummonerExp { get { return sx; } set { sx = value; } }
        /// <summary>
        /// 지급된 코인 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 지급된 일반 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int NormalHammer { get { return k; } set { k = value; } }
        /// <summary>
        /// 지급된 전설 망치 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int AdvancedHammer { get { return k2; } set { k2 = value; } }
        /// <summary>
        /// 지급된 루비 수량
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return r; } set { r = value; } }
        /// <summary>
        /// 지급된 아이템 정보
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
    }
    #endregion Quest_
    #region Recharge_
    /// <summary>
    /// Coin purchase with rubies. Here g holds the coin balance and g2 the ruby balance, keys that
    /// mean other things in other packets, while m4 matches S2C_InitializeLoading.m4.
    /// </summary>
    [Serializable]
    public class S2C_Recharge_CoinByRuby : HTTP_S2C_PacketBase
    {
        public int g;
        public int g2;
        public int m4;
        public S2C_Recharge_CoinByRuby() : base(PacketType.Recharge_CoinByRuby)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 코인 구매 후 소유하게 된 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return g; } set { g = value; } }
        /// <summary>
        /// 코인구매 후 남은 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return g2; } set { g2 = value; } }
        /// <summary>
        /// 일일 코인 구매 횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Daily_CoinBuyCount { get { return m4; } set { m4 = value; } }
    }
    /// <summary>
    /// Health purchase with rubies. h is the remaining ruby balance and g the health count after
    /// buying.
    /// </summary>
    [Serializable]
    public class S2C_Recharge_HpByRuby : HTTP_S2C_PacketBase
    {
        public int h;
        public int g;
        public S2C_Recharge_HpByRuby() : base(PacketType.Recharge_HpByRuby)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 체력 구매 후 남은 루비
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return h; } set { h = value; } }
        /// <summary>
        /// 구매 후 소유하게 된 체력 수치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HpCount { get { return g; } set { g = value; } }
    }
    /// <summary>
    /// Timed health recharge. h is a long countdown in seconds to the next charge, and g is the
    /// held health count.
    /// </summary>
    [Serializable]
    public class S2C_Recharge_HpByTime : HTTP_S2C_PacketBase
    {
        public long h;
        public int g;
        public S2C_Recharge_HpByTime() : base(PacketType.Recharge_HpByTime)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 다음 체력 회복전까지 남은 초단위 시간
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long NextRechargeTimeSec { get { return h; } set { h = value; } }
        /// <summary>
        /// 현재 소유하고 있는 체력 카운트
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HpCount { get { return g; } set { g = value; } }
    }
    /// <summary>
    /// Ruby purchase with cash. Only the ruby balance is returned, in g2.
    /// </summary>
    [Serializable]
    public class S2C_Recharge_RubyByCash : HTTP_S2C_PacketBase
    {
        public int g2;
        public S2C_Recharge_RubyByCash() : base(PacketType.Recharge_RubyByCash)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        [Newtonsoft.Json.JsonIgnore]
        public int Ruby { get { return g2; } set { g2 = value; } }
    }
    /// <summary>
    /// Pairs a package id in d with the string b. b starts as string.Empty, so DevelopPayload is
    /// never null on a new packet.
    /// </summary>
    [Serializable]
    public class S2C_Recharge_RubyByCash_DevelopPayload : HTTP_S2C_PacketBase
    {
        public int d;
        public string b = string.Empty;
        public S2C_Recharge_RubyByCash_DevelopPayload() : base(PacketType.Recharge_RubyByCash_DevelopPayload)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        [Newtonsoft.Json.JsonIgnore]
        public string DevelopPayload { get { return b; } set { b = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public int PackageId { get { return d; } set { d = value; } }
    }
    #endregion Recharge_
    #region Rune_
    /// <summary>
    /// Rune table result. i is the hero ID and fg the slot. ss is a long serial number, documented
    /// as the inventory entry removed on success, and c is the coin balance.
    /// </summary>
    [Serializable]
    public class S2C_Rune_TablePop : HTTP_S2C_PacketBase
    {
        public int c;
        public int i;
        public int fg;
        public long ss;
        public S2C_Rune_TablePop() : base(PacketType.Rune_TablePop)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        /// <summary>
        /// 보유하고 있는 코인
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin { get { return c; } set { c = value; } }
        /// <summary>
        /// 장착된 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return i; } set { i = value; } }
        /// <summary>
        /// 영웅 에 장착된 위치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SlotId { get { return fg; } set { fg = value; } }
        /// <summary>
        /// 성공시 인벤토리에서 삭제된 시리얼 번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return ss; } set { ss = value; } }
    }
    #endregion Rune_
}
