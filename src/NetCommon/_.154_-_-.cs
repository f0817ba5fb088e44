/*
 * Server reply for swapping a hero between a deck slot and the warehouse. It returns the deck ID
 * and slot, the deck hero's ID and HP, and the warehouse hero's ID and HP-full time.
 */
namespace NetCommon
{
	//덱에서 영웅교환
	[System.Serializable]
	public class S2C_Hero_Change : HTTP_S2C_PacketBase
	{
		public S2C_Hero_Change() : base(PacketType.Hero_Change)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;
		
		public int DeckHeroSlotID { get { return kl; } set { kl = value; } }
		public int kl;
		[Newtonsoft.Json.JsonIgnore]
		public int DeckHeroID { get { return u; } set { u = value; } }
		public int u;	//0이면 없음
		[Newtonsoft.Json.JsonIgnore]
		public int DeckHeroHP { get { return k; } set { k = value; } }
		public int k;
		[Newtonsoft.Json.JsonIgnore]
		public int WarehouseHeroID { get { return m; } set { m = value; } }
		public int m;	//0이면 없음
		/// <summary>
		/// Kept as a long like the other TimeSec fields, while the deck hero's HP is an int.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public long WarehouseHeroHpFullTimeSec { get { return s; } set { s = value; } }
		public long s;
	}
}
