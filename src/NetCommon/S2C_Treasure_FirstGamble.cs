/*
 * Reply for PacketType.Treasure_FirstGamble. It carries the treasure ID, a double-chance flag and
 * reward items, then the updated coin, hammer and ruby balances. It also holds free normal and
 * advanced treasure counts with their expiry times, and daily and total try counts. The
 * constructor presets ErrorCodeEnum to Success.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Treasure_FirstGamble : HTTP_S2C_PacketBase
	{
		public int td;
		[JsonIgnore] public int TreasureID { get { return td; } set { td = value; } }
		public bool dc;
		[JsonIgnore] public bool IsDoubleChance { get { return dc; } set { dc = value; } }

		public List<ItemInfo> i = new List<ItemInfo>();
		[JsonIgnore] public List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }

		public int c;
		[JsonIgnore] public int Coin { get { return c; } set { c = value; } }
		public int k;
		[JsonIgnore] public int NormalHammer { get { return k; } set { k = value; } }
		public int k2;
		[JsonIgnore] public int AdvancedHammer { get { return k2; } set { k2 = value; } }
		public int r;
		[JsonIgnore] public int Ruby { get { return r; } set { r = value; } }

		public int f1;
		[JsonIgnore] public int FreeNormalTreasureCount { get { return f1; } set { f1 = value; } }
		public int f2;
		[JsonIgnore] public int FreeAdvancedTreasureCount { get { return f2; } set { f2 = value; } }
		public long ft1;
		[JsonIgnore] public long FreeNormalTreasureExpireTimeSec { get { return ft1; } set { ft1 = value; } }
		public long ft2;
		[JsonIgnore] public long FreeAdvancedTreasureExpireTimeSec { get { return ft2; } set { ft2 = value; } }

		/// <summary>
		/// t4 holds the daily count and t3 the total, so the numbering does not follow the order of
		/// the properties.
		/// </summary>
		public int t4;
		[JsonIgnore] public int DailyTryCount { get { return t4; } set { t4 = value; } }
		public int t3;
		[JsonIgnore] public int TotalTryCount { get { return t3; } set { t3 = value; } }


		//result
		public S2C_Treasure_FirstGamble() : base(PacketType.Treasure_FirstGamble)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
