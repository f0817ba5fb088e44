/*
 * Server reply confirming a friend removal, echoing the friend's UID under key p.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Friend_Remove : HTTP_S2C_PacketBase
	{
		public S2C_Friend_Remove(): base(PacketType.Friend_Remove)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public long FriendUID { get { return p; } set { p = value; } }
		public long p;
	}
}
