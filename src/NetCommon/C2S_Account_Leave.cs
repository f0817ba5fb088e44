/*
 * Account-leave request with no fields, tagged for the Auth server and marked UseHttps; its reply
 * type is S2C_Account_Leave.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Auth )]
	[NetCommon.UseHttps]
	public class C2S_Account_Leave : HTTP_C2S_AuthPacket
	{
		public C2S_Account_Leave() : base( PacketType.Account_Leave ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Account_Leave );
			}
		}
	}
}
