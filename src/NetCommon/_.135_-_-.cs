/*
 * Server reply when auto farming starts. It echoes the deck, dungeon and stage, the play counters,
 * the remaining tickets, the friend UID with that friend's heroes and support deck, and the
 * farming expiry time. Its keys match those of the stage-start reply, which lacks the expiry field
 * and adds a hell-mode flag.
 */
namespace NetCommon
{
	//자동 파밍 시작
	[System.Serializable]
	public class S2C_Deck_Indun_Farming_Start : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Farming_Start() : base(PacketType.Deck_Indun_Farming_Start)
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
		[Newtonsoft.Json.JsonIgnore]
		public int TotalStagePlayCount { get { return da; } set { da = value; } }
		public int da;
		[Newtonsoft.Json.JsonIgnore]
		public int DailyStagePlayCount { get { return dac; } set { dac = value; } }
		public int dac;
		[Newtonsoft.Json.JsonIgnore]
		public int RemainTicketCount { get { return c2; } set { c2 = value; } }
		public int c2;
		[Newtonsoft.Json.JsonIgnore]
		public long FriendUID { get { return ud; } set { ud = value; } }
		public long ud;

		[Newtonsoft.Json.JsonIgnore]
		public Hero_InfoList Friend_HeroInfoList { get { return m12; } set { m12 = value; } }
		/// <summary>
		/// Left null unless a friend's heroes are supplied.
		/// </summary>
		public Hero_InfoList m12;

		[Newtonsoft.Json.JsonIgnore]
		public int SupportDeckID { get { return u3; } set { u3 = value; } }
		/// <summary>
		/// Starts at -1 rather than 0, so a packet that never sets it carries -1.
		/// </summary>
		public int u3 = -1;

		[Newtonsoft.Json.JsonIgnore]
		public int Achievement_Friend_Recall { get { return m11; } set { m11 = value; } }
		public int m11;

		[Newtonsoft.Json.JsonIgnore]
		public long FarmingExpireTimeSec { get { return b2; } set { b2 = value; } }
		public long b2;
	}
}
