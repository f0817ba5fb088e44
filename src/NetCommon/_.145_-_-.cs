/*
 * Server reply for the login event, holding a list of daily login rewards under key g that stays
 * null until assigned.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Event_Login : HTTP_S2C_PacketBase
	{
		public S2C_Event_Login() : base(PacketType.Event_Login)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public System.Collections.Generic.List<int> DailyLoginRewardList { get { return g; } set { g = value; } }
		public System.Collections.Generic.List<int> g;
	}
}
