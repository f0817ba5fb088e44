/*
 * Reply for PacketType.Shop_RefreshGoodsList_By_Time carrying only the refreshed ShopItemInfo,
 * with ErrorCodeEnum preset to Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_RefreshGoodsList_By_Time : HTTP_S2C_PacketBase
	{
		public ShopItemInfo s = new ShopItemInfo();
		[JsonIgnore] public ShopItemInfo ShopItemInfo { get { return s; } set { s = value; } }


		//result
		public S2C_Shop_RefreshGoodsList_By_Time() : base(PacketType.Shop_RefreshGoodsList_By_Time)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
