/*
 * Server reply after a nickname is chosen for a new character, returning the stored nickname under
 * the JSON key d.
 */
namespace NetCommon
{
	//캐릭터 생성 후 설정
	[System.Serializable]
	public class S2C_CreateNickname : HTTP_S2C_PacketBase
	{
		public S2C_CreateNickname(): base(PacketType.CreateNickname)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public string Nickname { get { return d; } set { d = value; } }
		public string d;
	}
}
