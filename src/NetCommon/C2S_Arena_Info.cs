/*
 * Field-less Game-server request for arena info, answered by S2C_Arena_Info.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_Info : HTTP_C2S_GamePacket
	{
		public C2S_Arena_Info() : base( PacketType.Arena_Info ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_Info );
			}
		}
	}
}
