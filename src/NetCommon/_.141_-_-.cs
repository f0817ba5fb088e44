/*
 * Server reply for a starting wave, echoing the deck, dungeon, stage and wave number under the
 * keys d, i, s and w. Unlike the wave-complete reply, it has no reward fields.
 */
namespace NetCommon
{
	//스테이지에서 Wave시작
	[System.Serializable]
	public class S2C_Deck_Indun_Wave_Start : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Wave_Start(): base(PacketType.Deck_Indun_Wave_Start)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;

		[Newtonsoft.Json.JsonIgnore]
		public int IndunID { get { return i; } set { i = value; } }
		public int i;

		[Newtonsoft.Json.JsonIgnore]
		public int StageID { get { return s; } set { s = value; } }
		public int s;
		[Newtonsoft.Json.JsonIgnore]
		public int Wave { get { return w; } set { w = value; } }
		public int w;
	}
}
