/*
 * Server reply when auto farming ends. It reports the deck, dungeon and stage, the coin, ruby and
 * summoner experience values, the reward items, the bonus items, the clear counters and how
 * farming ended.
 */
namespace NetCommon
{
	//자동 파밍 완료
	[System.Serializable]
	public class S2C_Deck_Indun_Farming_Complete : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Farming_Complete() : base(PacketType.Deck_Indun_Farming_Complete)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return q; } set { q = value; } }
		public int q;
		[Newtonsoft.Json.JsonIgnore]
		public int IndunID { get { return i; } set { i = value; } }
		public int i;
		[Newtonsoft.Json.JsonIgnore]
		public int StageID { get { return s; } set { s = value; } }
		public int s;
		[Newtonsoft.Json.JsonIgnore]
		public int Coin { get { return b; } set { b = value; } }
		public int b;
		/// <summary>
		/// RewardRuby (key z) and Ruby (key v) are separate fields, so the packet carries both
		/// values independently.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int RewardRuby { get { return z; } set { z = value; } }
		public int z;
		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return v; } set { v = value; } }
		public int v;
		[Newtonsoft.Json.JsonIgnore]
		public int SummonerExp { get { return j; } set { j = value; } }
		public int j;

		[Newtonsoft.Json.JsonIgnore]
		public System.Collections.Generic.List<ItemInfo> RewardItemList { get { return r; } set { r = value; } }
		/// <summary>
		/// Starts empty, so a reply with no rewards still serializes an array.
		/// </summary>
		public System.Collections.Generic.List<ItemInfo> r = new System.Collections.Generic.List<ItemInfo>();

		[Newtonsoft.Json.JsonIgnore]
		public int[] BonusItemList { get { return mwc2; } set { mwc2 = value; } }
		/// <summary>
		/// Allocated with three slots, so a fresh packet serializes three zeros. The setter can
		/// replace it with an array of another length.
		/// </summary>
		public int[] mwc2 = new int[3];	//보너스 획득 아이템
		/// <summary>
		/// The clear counters use the keys y and k here, while the stage-complete reply uses da and
		/// dac for the same property names.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int TotalStageClearCount { get { return y; } set { y = value; } }
		public int y;
		[Newtonsoft.Json.JsonIgnore]
		public int DailyStageClearCount { get { return k; } set { k = value; } }
		public int k;

		[Newtonsoft.Json.JsonIgnore]
		public FarmingEndType FarmingEndType { get { return t; } set { t = value; } }
		/// <summary>
		/// Defaults to Cancel, so a packet whose end type is never assigned reports Cancel.
		/// </summary>
		public FarmingEndType t = NetCommon.FarmingEndType.Cancel;
	}
}
