/*
 * Game-server request carrying a treasure id under JSON key td. C2S_Treasure_FirstGamble sends its
 * TreasureId under key tr instead, so the two keys are not interchangeable.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
	[Serializable]
	[ServerType(ServerType.Game)]						//서버타입
	public class C2S_Treasure_FirstConfirm : HTTP_C2S_GamePacket
	{
		public int						td;
        public C2S_Treasure_FirstConfirm() : base(PacketType.Treasure_FirstConfirm)
        {
        }
		
		[JsonIgnore]
		public override Type GetS2CType
		{
			get { return typeof(S2C_Treasure_FirstConfirm); }
		}

		[JsonIgnore]
		public int TreasureID 
		{
		    get { return td; }
		    set { td = value; }
		}
    }
}
