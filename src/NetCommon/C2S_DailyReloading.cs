/*
 * Field-less Game-server request of type DailyReloading, answered by S2C_DailyReloading.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_DailyReloading : HTTP_C2S_GamePacket
	{
		public C2S_DailyReloading() : base( PacketType.DailyReloading ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_DailyReloading );
			}
		}
	}
}
