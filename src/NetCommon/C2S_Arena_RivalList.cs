/*
 * Field-less Game-server request for the arena rival list, answered by S2C_Arena_RivalList.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_RivalList : HTTP_C2S_GamePacket
	{
		public C2S_Arena_RivalList() : base( PacketType.Arena_RivalList ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_RivalList );
			}
		}
	}
}
