/*
 * Server reply for buying dungeon tickets. It echoes the deck, dungeon, stage and hell flag along
 * with the resulting ticket count, daily purchase count and ruby value.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Deck_Indun_TicketBuy : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_TicketBuy(): base(PacketType.Deck_Indun_TicketBuy)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;

		[Newtonsoft.Json.JsonIgnore]
		public int IndunID { get { return i; } set { i = value; } }
		public int i;

		[Newtonsoft.Json.JsonIgnore]
		public int StageID { get { return s; } set { s = value; } }
		public int s;
		/// <summary>
		/// The hell flag uses the key u here, unlike the keys h and h23 in the stage packets.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public bool IsHell { get { return u; } set { u = value; } }
		public bool u;
		[Newtonsoft.Json.JsonIgnore]
		public int TicketCount { get { return r3; } set { r3 = value; } }
		public int r3;
		[Newtonsoft.Json.JsonIgnore]
		public int DailyBuyTicketCount { get { return r2; } set { r2 = value; } }
		public int r2;
		/// <summary>
		/// Key r is also the ruby key in the cheat, cooldown, wave-complete and deck-unlock
		/// replies.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return r; } set { r = value; } }
		public int r;
	}
}
