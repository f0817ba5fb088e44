/*
 * Server reply for an arena revenge request, tagged with its packet type and defaulting to
 * success. Its JSON keys are the short fields d and i.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Arena_Revenge : HTTP_S2C_PacketBase
	{
		public S2C_Arena_Revenge(): base(PacketType.Arena_Revenge)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public long SN { get { return d; } set { d = value; } }
		public long d;
		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return i; } set { i = value; } }
		public int i;
	}
}
