/*
 * Reply for PacketType.Shop_BuyGoods with the coin and ruby balances, reward items, the shop and
 * slot bought from, and an achievement purchase count. Only the short fields go on the wire; the
 * [JsonIgnore] properties rename them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_BuyGoods : HTTP_S2C_PacketBase
	{
		public int c;
		[JsonIgnore] public int Coin { get { return c; } set { c = value; } }
		public int c2;
		[JsonIgnore] public int Ruby { get { return c2; } set { c2 = value; } }
		public List<ItemInfo> i = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
		public int st;
		[JsonIgnore] public int ShopId { get { return st; } set { st = value; } }
		public int ss;
		[JsonIgnore] public int ShopSlotIndex { get { return ss; } set { ss = value; } }

		public int m8;
		[JsonIgnore] public int Achievement_ShopBuyCount { get { return m8; } set { m8 = value; } }

		//result
		public S2C_Shop_BuyGoods() : base(PacketType.Shop_BuyGoods)
		{
			// Preset, so a successful reply needs no further step.
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
