/*
 * Same monthly-shop request as C2S_Shop_BuyMonthlyItem but with no receipt field. It sends only
 * the shop id under key s and has its own packet and reply types.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_BuyMonthlyItem_DevelopPayload : HTTP_C2S_GamePacket
    {
		public int        s;
		public C2S_Shop_BuyMonthlyItem_DevelopPayload() : base(PacketType.Shop_BuyMonthlyItem_DevelopPayload)
		{
		}
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_BuyMonthlyItem_DevelopPayload); }}
		
		[JsonIgnore]
		public int ItemMonthlyShopID
		{
		    get { return s; }
		    set { s = value; }
		}
    }
}
