/*
 * Reply for PacketType.Shop_RefreshGoodsList with the refreshed ShopItemInfo, the ruby balance and
 * a refresh count. Each travels under a one-letter wire name, and ErrorCodeEnum starts as Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_RefreshGoodsList : HTTP_S2C_PacketBase
	{
		public ShopItemInfo s = new ShopItemInfo();
		[JsonIgnore] public ShopItemInfo ShopItemInfo { get { return s; } set { s = value; } }
		public int r;
		[JsonIgnore] public int Ruby { get { return r; } set { r = value; } }
		public int c;
		[JsonIgnore] public int RefreshCount { get { return c; } set { c = value; } }


		//result
		public S2C_Shop_RefreshGoodsList() : base(PacketType.Shop_RefreshGoodsList)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
