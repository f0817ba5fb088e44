/*
 * Server reply to a cheat request that carries account state: currencies, HP count and recharge
 * time, tutorial step, and nested data for treasure, decks, heroes, tactics, dungeons, items,
 * quests, friends, shop and daily counters. Each property is JSON-ignored and reads or writes a
 * short public field, which is what Newtonsoft serializes. The nested objects start as empty
 * instances, so a fresh packet serializes empty structures. EventInfo is the exception and stays
 * null until set.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Cheat : HTTP_S2C_PacketBase
	{
		public S2C_Cheat(): base(PacketType.Cheat)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int Exp { get { return e; } set { e = value; } }
		public int e;
		[Newtonsoft.Json.JsonIgnore]
		public int Coin { get { return c; } set { c = value; } }
		public int c;
		/// <summary>
		/// NormalHammer and AdvancedHammer use the keys k and k2, the same pair of keys the
		/// stage-complete reply uses.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int NormalHammer { get { return k; } set { k = value; } }
		public int k;
		[Newtonsoft.Json.JsonIgnore]
		public int AdvancedHammer { get { return k2; } set { k2 = value; } }
		public int k2;
		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return r; } set { r = value; } }
		public int r;
		[Newtonsoft.Json.JsonIgnore]
		public int HpCount { get { return jp; } set { jp = value; } }
		public int jp;
		/// <summary>
		/// Stored as a long, unlike the int counters, as are the other TimeSec values in these
		/// packets.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public long NextHpRechargeTimeSec { get { return nhp; } set { nhp = value; } }
		public long nhp;

		[Newtonsoft.Json.JsonIgnore]
		public int TutorialStep { get { return t; } set { t = value; } }
		public int t;
		/// <summary>
		/// The d-numbered keys do not follow property order: d11 holds tactics and d4 is not used
		/// in this class. A new field needs a key that no other field here already uses.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public Treasure_Info Treasure_Info { get { return d0; } set { d0 = value; } }
		public Treasure_Info d0 = new Treasure_Info();

		[Newtonsoft.Json.JsonIgnore]
		public Deck_InfoList Deck_InfoList { get { return d1; } set { d1 = value; } }
		public Deck_InfoList d1 = new Deck_InfoList();
		[Newtonsoft.Json.JsonIgnore]
		public Hero_InfoList Hero_InfoList { get { return d2; } set { d2 = value; } }
		public Hero_InfoList d2 = new Hero_InfoList();
		[Newtonsoft.Json.JsonIgnore]
		public Tactic_InfoList Tactic_InfoList { get { return d11; } set { d11 = value; } }
		public Tactic_InfoList d11 = new Tactic_InfoList();
		[Newtonsoft.Json.JsonIgnore]
		public Indun_InfoList Indun_InfoList { get { return d3; } set { d3 = value; } }
		public Indun_InfoList d3 = new Indun_InfoList();
		[Newtonsoft.Json.JsonIgnore]
		public Item_InfoList Item_InfoList { get { return d5; } set { d5 = value; } }
		public Item_InfoList d5 = new Item_InfoList();
		[Newtonsoft.Json.JsonIgnore]
		public Quest_List Quest_List { get { return d6; } set { d6 = value; } }
		public Quest_List d6 = new Quest_List();
		/// <summary>
		/// Key d7 holds the same Quest_DailyList type as key d7 in the daily reload reply.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public Quest_DailyList Quest_DailyCompleteList { get { return d7; } set { d7 = value; } }
		public Quest_DailyList d7 = new Quest_DailyList();

		//친구 목록
		[Newtonsoft.Json.JsonIgnore]
		public Friend_List FriendInfo_List { get { return g; } set { g = value; } }
		public Friend_List g = new Friend_List();

		[Newtonsoft.Json.JsonIgnore]
		public int ShopRefreshCount { get { return sr; } set { sr = value; } }
		public int sr;
		/// <summary>
		/// The normal and event shop lists share the ShopItemInfo type and are told apart only by
		/// key, d8 versus d9.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public ShopItemInfo Shop_NormalShopItemList { get { return d8; } set { d8 = value; } }
		public ShopItemInfo d8 = new ShopItemInfo();
		[Newtonsoft.Json.JsonIgnore]
		public ShopItemInfo Shop_EventShopItemList { get { return d9; } set { d9 = value; } }
		public ShopItemInfo d9 = new ShopItemInfo();
		
		[Newtonsoft.Json.JsonIgnore]
		public _Event_Info EventInfo { get { return c10; } set { c10 = value; } }
		/// <summary>
		/// Not initialized, so it stays null when no event is set, and readers must check for null.
		/// </summary>
		public _Event_Info c10;	//보상 받지 못한 이벤트가 있으면 표시
		[Newtonsoft.Json.JsonIgnore]
		public long Shop_EventShopExpireTimeSec { get { return d10; } set { d10 = value; } }
		public long d10;
		[Newtonsoft.Json.JsonIgnore]
		public int Daily_HeroLevelUp { get { return m1; } set { m1 = value; } }
		public int m1;
		[Newtonsoft.Json.JsonIgnore]
		public int Daily_TacticLevelUpCount { get { return m2; } set { m2 = value; } }
		public int m2;
		[Newtonsoft.Json.JsonIgnore]
		public int Daily_EquipmentEnchantCount { get { return m3; } set { m3 = value; } }
		public int m3;
		[Newtonsoft.Json.JsonIgnore]
		public int Daily_CoinBuyCount { get { return m4; } set { m4 = value; } }
		public int m4;
	}
}
