/*
 * Reply for PacketType.Treasure_FirstConfirm with the treasure ID and a reward item list that
 * starts empty, not null. ErrorCodeEnum is preset to Success.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Treasure_FirstConfirm : HTTP_S2C_PacketBase
	{
		public int td;
		[JsonIgnore] public int TreasureID { get { return td; } set { td = value; } }

		public List<ItemInfo> i = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }


		//result
		public S2C_Treasure_FirstConfirm() : base(PacketType.Treasure_FirstConfirm)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
