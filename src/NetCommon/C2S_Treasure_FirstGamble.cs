/*
 * Game-server request sending a treasure id under JSON key tr, exposed through the JsonIgnore
 * TreasureId property. The confirm and second-gamble requests use key td instead.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
	[Serializable]
	[ServerType(ServerType.Game)]						//서버타입
	public class C2S_Treasure_FirstGamble : HTTP_C2S_GamePacket
	{
		public int						tr;
        public C2S_Treasure_FirstGamble() : base(PacketType.Treasure_FirstGamble)
        {
        }
		
		[JsonIgnore]
		public override Type GetS2CType
		{
			get { return typeof(S2C_Treasure_FirstGamble); }
		}

		[JsonIgnore]
		public int TreasureId 
		{
		    get { return tr; }
		    set { tr = value; }
		}
    }
}
