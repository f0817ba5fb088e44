/*
 * Server reply when a stage ends. It gives the deck, reward items, hammers, coin, rescue reward
 * type, summoner experience, result type, hell-mode flag, clear counters, total maximum wave count
 * and bonus items.
 */
namespace NetCommon
{
	//스테이지 완료
	[System.Serializable]
	public class S2C_Deck_Indun_Stage_Complete : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Stage_Complete() : base(PacketType.Deck_Indun_Stage_Complete)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;

		[Newtonsoft.Json.JsonIgnore] public System.Collections.Generic.List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
		public System.Collections.Generic.List<ItemInfo> i = new System.Collections.Generic.List<ItemInfo>();

		[Newtonsoft.Json.JsonIgnore] public int NormalHammer { get { return k; } set { k = value; } }
		public int k;
		[Newtonsoft.Json.JsonIgnore] public int AdvancedHammer { get { return k2; } set { k2 = value; } }
		public int k2;
		[Newtonsoft.Json.JsonIgnore] public int Coin { get { return c; } set { c = value; } }
		public int c;

		[Newtonsoft.Json.JsonIgnore]
		public RescueType RescueRewardType { get { return gg; } set { gg = value; } }
		/// <summary>
		/// Without a string enum converter, Newtonsoft writes this as a number, so the order of the
		/// RescueType members is part of the wire format.
		/// </summary>
		public RescueType gg;

		/// <summary>
		/// Members take implicit values by order: NormalMan is 0 and AdvancedWoman is 1. Inserting
		/// a member before AdvancedWoman would shift its value.
		/// </summary>
		public enum RescueType
		{
			NormalMan,
			AdvancedWoman,
		}

		[Newtonsoft.Json.JsonIgnore]
		public int SummonerExp { get { return x; } set { x = value; } }
		public int x;
		[Newtonsoft.Json.JsonIgnore]
		public StageResultType ResultType { get { return pp; } set { pp = value; } }
		public StageResultType pp;
		/// <summary>
		/// The hell-mode flag uses the key h23 here but h in the stage-start reply.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public bool IsHellMode { get { return h23; } set { h23 = value; } }
		public bool h23;
		[Newtonsoft.Json.JsonIgnore]
		public int TotalStageClearCount { get { return da; } set { da = value; } }
		public int da;
		[Newtonsoft.Json.JsonIgnore]
		public int DailyStageClearCount { get { return dac; } set { dac = value; } }
		public int dac;
		[Newtonsoft.Json.JsonIgnore]
		public int TotalMaxWaveCount { get { return mwc; } set { mwc = value; } }
		public int mwc;
		[Newtonsoft.Json.JsonIgnore]
		public int[] BonusItemList { get { return mwc2; } set { mwc2 = value; } }
		/// <summary>
		/// Allocated with three slots, so an unset packet sends three zeros.
		/// </summary>
		public int[] mwc2 = new int[3];
	}
}
