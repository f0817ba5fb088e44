/*
 * Reply for PacketType.Shop_BuyMonthlyItem_DevelopPayload pairing a monthly shop ID with a payload
 * string.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_BuyMonthlyItem_DevelopPayload : HTTP_S2C_PacketBase
	{
		public int s;
		[JsonIgnore] public int ItemMonthlyShopID { get { return s; } set { s = value; } }
		/// <summary>
		/// Empty rather than null until set.
		/// </summary>
		public string b = string.Empty;
		[JsonIgnore] public string DevelopPayload { get { return b; } set { b = value; } }


		//result
		public S2C_Shop_BuyMonthlyItem_DevelopPayload() : base(PacketType.Shop_BuyMonthlyItem_DevelopPayload)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
