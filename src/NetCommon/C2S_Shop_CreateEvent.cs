/*
 * Field-less game-server request: its JSON holds only the inherited ct, oo and ig fields, so the
 * packet type is the whole request.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_CreateEvent : HTTP_C2S_GamePacket
    {
		public C2S_Shop_CreateEvent() : base(PacketType.Shop_CreateEvent)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_CreateEvent); }}

    }
}
