/*
 * Reply for PacketType.Shop_CreateEvent with the shop's expiry time and a ShopItemInfo. The
 * ShopItemInfo is created up front, so a fresh object never holds null there.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_CreateEvent : HTTP_S2C_PacketBase
	{
		public long d;
		[JsonIgnore] public long ShopExpireTimeSec { get { return d; } set { d = value; } }

		public ShopItemInfo s = new ShopItemInfo();
		[JsonIgnore] public ShopItemInfo ShopItemInfo { get { return s; } set { s = value; } }


		//result
		public S2C_Shop_CreateEvent() : base(PacketType.Shop_CreateEvent)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
