/*
 * Server reply for clearing the arena retry cooldown. Each property is JSON-ignored, so only its
 * short public field (r, tt) goes on the wire.
 */
namespace NetCommon
{
	//아레나 재도전 쿨타임 풀기
	[System.Serializable]
	public class S2C_Arena_RemoveCool : HTTP_S2C_PacketBase
	{
		public S2C_Arena_RemoveCool(): base(PacketType.Arena_RemoveCool)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return r; } set { r = value; } }
		public int r;
		[Newtonsoft.Json.JsonIgnore]
		public int ExpireCooltimeSec { get { return tt; } set { tt = value; } }
		public int tt;
	}
}
