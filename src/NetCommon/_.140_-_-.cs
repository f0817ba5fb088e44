/*
 * Server reply for a finished wave, carrying the deck, the wave number, the coin and ruby values
 * and the items earned.
 */
namespace NetCommon
{
	//스테이지에서 Wave완료
	[System.Serializable]
	public class S2C_Deck_Indun_Wave_Complete : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Wave_Complete(): base(PacketType.Deck_Indun_Wave_Complete)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;
		[Newtonsoft.Json.JsonIgnore]
		public int Wave { get { return w; } set { w = value; } }
		public int w;
		[Newtonsoft.Json.JsonIgnore]
		public int Coin { get { return c; } set { c = value; } }
		public int c;
		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return r; } set { r = value; } }
		public int r;
		/// <summary>
		/// Starts empty. Key i holds this item list here but the dungeon ID in the start packets,
		/// so a key's meaning depends on the packet type.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public System.Collections.Generic.List<ItemInfo> RewardItemList { get { return i; } set { i = value; } }
		public System.Collections.Generic.List<ItemInfo> i = new System.Collections.Generic.List<ItemInfo>();
	}
}
