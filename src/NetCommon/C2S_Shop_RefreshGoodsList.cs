/*
 * Field-less game-server request: the JSON carries only the inherited ct, oo and ig, and the
 * expected reply type is S2C_Shop_RefreshGoodsList.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_RefreshGoodsList : HTTP_C2S_GamePacket
    {
		public C2S_Shop_RefreshGoodsList() : base(PacketType.Shop_RefreshGoodsList)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_RefreshGoodsList); }}

    }
}
