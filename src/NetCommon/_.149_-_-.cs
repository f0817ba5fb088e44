/*
 * Server reply that adds a friend met during farming. FriendInfo is keyed g here, not d as in the
 * friend-request reply.
 */
namespace NetCommon
{
	//친구가 파밍 시 같이있거나 만나면 추가됨
	[System.Serializable]
	public class S2C_Friend_AddSummit : HTTP_S2C_PacketBase
	{
		public S2C_Friend_AddSummit() : base(PacketType.Friend_AddSummit)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public FriendInfo FriendInfo { get { return g; } set { g = value; } }
		public FriendInfo g = new FriendInfo();
	}
}
