/*
 * Reply for PacketType.TutorialComplete with the coin, normal and advanced hammer and ruby
 * balances, plus reward items. The reward list travels as h, not i as in the shop and treasure
 * replies, while its property is named RewardItems.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_TutorialComplete : HTTP_S2C_PacketBase
	{
		public int c;
		[JsonIgnore] public int Coin { get { return c; } set { c = value; } }
		public int k;
		[JsonIgnore] public int NormalHammer { get { return k; } set { k = value; } }
		public int k2;
		[JsonIgnore] public int AdvancedHammer { get { return k2; } set { k2 = value; } }
		public int r;
		[JsonIgnore] public int Ruby { get { return r; } set { r = value; } }

		public List<ItemInfo> h = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItems { get { return h; } set { h = value; } }


		//result
		public S2C_TutorialComplete() : base(PacketType.TutorialComplete)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
