/*
 * Reply for PacketType.Shop_BuyMonthlyItem carrying the remaining monthly count, coin, ruby and HP
 * counts and the reward item list. The constructor presets ErrorCodeEnum to Success, so any
 * failure code has to be assigned after construction.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Shop_BuyMonthlyItem : HTTP_S2C_PacketBase
	{
		public int cd;
		[JsonIgnore] public int MonthlyRemainCount { get { return cd; } set { cd = value; } }
		public int c;
		[JsonIgnore] public int Coin { get { return c; } set { c = value; } }
		public int c2;
		[JsonIgnore] public int Ruby { get { return c2; } set { c2 = value; } }
		public int g2;
		[JsonIgnore] public int HpCount { get { return g2; } set { g2 = value; } }
		public List<ItemInfo> i = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }


		//result
		public S2C_Shop_BuyMonthlyItem() : base(PacketType.Shop_BuyMonthlyItem)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
