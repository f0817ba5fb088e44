/*
 * Reply for PacketType.Treasure_SecondGamble. Unlike the first-gamble reply, its treasure ID
 * travels as g rather than td, and it carries only the reward items.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Treasure_SecondGamble : HTTP_S2C_PacketBase
	{
		public int g;
		[JsonIgnore] public int TreasureID { get { return g; } set { g = value; } }

		public List<ItemInfo> i = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }


		//result
		public S2C_Treasure_SecondGamble() : base(PacketType.Treasure_SecondGamble)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
