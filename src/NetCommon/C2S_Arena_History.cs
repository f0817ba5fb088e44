/*
 * Field-less Game-server request for arena history; the packet type alone identifies it, and
 * S2C_Arena_History is the reply.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_History : HTTP_C2S_GamePacket
	{
		public C2S_Arena_History() : base( PacketType.Arena_History ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_History );
			}
		}
	}
}
