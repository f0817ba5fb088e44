/*
 * Server reply carrying the friend list under key g, the same key the cheat reply uses for its
 * friend list.
 */
namespace NetCommon
{
	//친구정보 리스트
	[System.Serializable]
	public class S2C_Friend_List : HTTP_S2C_PacketBase
	{
		public S2C_Friend_List() : base(PacketType.Friend_List)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public Friend_List Info { get { return g; } set { g = value; } }
		public Friend_List g = new Friend_List();
	}
}
