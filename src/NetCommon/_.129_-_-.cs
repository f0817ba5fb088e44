/*
 * Server reply for setting the arena defence deck. It carries no data beyond the packet type and
 * the result code.
 */
namespace NetCommon
{
	//아레나 방어 덱 설정
	[System.Serializable]
	public class S2C_Arena_SetDefenceDeck : HTTP_S2C_PacketBase
	{
		public S2C_Arena_SetDefenceDeck(): base(PacketType.Arena_SetDefenceDeck)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
