/*
 * Server reply for changing the deck used in a dungeon, echoing the deck, dungeon and stage IDs
 * under the keys d, i and si.
 */
namespace NetCommon
{
	//던전에서 사용하는 덱 변경
	[System.Serializable]
	public class S2C_Deck_Indun_Change : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Change()
			: base(PacketType.Deck_Indun_Change)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;
		[Newtonsoft.Json.JsonIgnore]
		public int IndunID { get { return i; } set { i = value; } }
		public int i;
		/// <summary>
		/// StageID uses the key si here, while the stage and farming packets use s.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public int StageID { get { return si; } set { si = value; } }
		public int si;
	}
}
