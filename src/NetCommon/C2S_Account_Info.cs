/*
 * Account-info request with no fields, tagged for the Auth server and marked UseHttps; its reply
 * type is S2C_Account_Info.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.UseHttps]
	[NetCommon.ServerType( ServerType.Auth )]
	public class C2S_Account_Info : HTTP_C2S_AuthPacket
	{
		public C2S_Account_Info() : base( PacketType.Account_Info ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Account_Info );
			}
		}
	}
}
