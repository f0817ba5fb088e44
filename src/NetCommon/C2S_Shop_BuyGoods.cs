/*
 * Game-server purchase request: field i carries the shop slot index and s the shop id. These short
 * names are the JSON keys, because the wrapper properties are JsonIgnore.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_BuyGoods : HTTP_C2S_GamePacket
    {
		public int        i;
		public int        s;
		public C2S_Shop_BuyGoods() : base(PacketType.Shop_BuyGoods)
		{
		}
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_BuyGoods); }}
		
		[JsonIgnore]
		public int ShopSlotIndex
		{
		    get { return i; }
		    set { i = value; }
		}
		
		[JsonIgnore]
		public int ShopId
		{
		    get { return s; }
		    set { s = value; }
		}
    }
}
