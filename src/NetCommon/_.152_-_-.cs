/*
 * Server reply after a gift is sent to a friend. It returns the friend UID, the achievement and
 * daily gift counters, and the most recent send time.
 */
namespace NetCommon
{
	//선물 보내기
	[System.Serializable]
	public class S2C_Friend_SendGift : HTTP_S2C_PacketBase
	{
		public S2C_Friend_SendGift() : base(PacketType.Friend_SendGift)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public long FriendUID { get { return p; } set { p = value; } }
		public long p;

		[Newtonsoft.Json.JsonIgnore] public int Achievement_Friend_SendGift { get { return z; } set { z = value; } }
		public int z;
		[Newtonsoft.Json.JsonIgnore] public int Daily_Friend_SendGift { get { return x; } set { x = value; } }
		public int x;

		/// <summary>
		/// Stored as a long, like the other time-in-seconds fields.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public long RecentSendTimeSec { get { return c; } set { c = value; } }
		public long c;
	}
}
