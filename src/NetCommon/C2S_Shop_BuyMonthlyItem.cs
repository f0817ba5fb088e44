/*
 * Game-server request for a monthly-shop item with a receipt string, sent under JSON keys s and r.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Shop_BuyMonthlyItem : HTTP_C2S_GamePacket
    {
		public int        s;
		/// <summary>
		/// Starts as String.Empty, so a request that never sets Receipt serializes an empty string
		/// rather than null.
		/// </summary>
		public string     r = String.Empty;
		public C2S_Shop_BuyMonthlyItem() : base(PacketType.Shop_BuyMonthlyItem)
		{
		}
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Shop_BuyMonthlyItem); }}
		
		[JsonIgnore]
		public int ItemMonthlyShopID
		{
		    get { return s; }
		    set { s = value; }
		}

        [JsonIgnore]
		public string Receipt
        {
           get { return r; }
           set { r = value; }
        }
    }
}
