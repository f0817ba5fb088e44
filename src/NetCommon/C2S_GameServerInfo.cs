/*
 * Field-less request tagged for the Auth server and marked UseHttps, answered by
 * S2C_GameServerInfo.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.UseHttps]
	[NetCommon.ServerType( ServerType.Auth )]
	public class C2S_GameServerInfo : HTTP_C2S_AuthPacket
	{
		public C2S_GameServerInfo() : base( PacketType.GameServerInfo ) { }
	
		/// <summary>
		/// JsonIgnore keeps this Type-valued property out of the serialized request.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_GameServerInfo );
			}
		}
	}
}
