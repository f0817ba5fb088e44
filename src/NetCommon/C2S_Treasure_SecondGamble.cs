/*
 * Game-server request sending a treasure id under JSON key td, the same layout as
 * C2S_Treasure_FirstConfirm. GetS2CType gives S2C_Treasure_SecondGamble as the expected reply
 * type.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon 
{
	[Serializable]
	[ServerType(ServerType.Game)]						//서버타입
	public class C2S_Treasure_SecondGamble : HTTP_C2S_GamePacket
	{
        public int						td;
		public C2S_Treasure_SecondGamble() : base(PacketType.Treasure_SecondGamble)
		{
			
		}
		
		[JsonIgnore]
		public override Type GetS2CType
		{
			get { return typeof(S2C_Treasure_SecondGamble); }
		}

		[JsonIgnore]
		public int TreasureID 
		{
		    get { return td; }
		    set { td = value; }
		}
    }
}
