/*
 * Field-less game-server request that differs from C2S_Shop_RefreshGoodsList only in its packet
 * type and its reply type, S2C_Shop_RefreshGoodsList_By_Time.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_RefreshGoodsList_By_Time : HTTP_C2S_GamePacket
    {
		public C2S_Shop_RefreshGoodsList_By_Time() : base(PacketType.Shop_RefreshGoodsList_By_Time)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_RefreshGoodsList_By_Time); }}

    }
}
