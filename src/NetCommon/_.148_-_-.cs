/*
 * Server reply to a friend request, returning the friend's info under key d, pre-created as an
 * empty FriendInfo.
 */
namespace NetCommon
{
	//친구에무 요청
	[System.Serializable]
	public class S2C_Friend_AddRequest : HTTP_S2C_PacketBase
	{
		public S2C_Friend_AddRequest() : base(PacketType.Friend_AddRequest)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public FriendInfo FriendInfo { get { return d; } set { d = value; } }
		public FriendInfo d = new FriendInfo();
	}
}
