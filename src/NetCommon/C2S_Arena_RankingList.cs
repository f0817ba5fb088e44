/*
 * Field-less Game-server request for the arena ranking list, answered by S2C_Arena_RankingList.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_RankingList : HTTP_C2S_GamePacket
	{
		public C2S_Arena_RankingList() : base( PacketType.Arena_RankingList ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_RankingList );
			}
		}
	}
}
