/*
 * Defines one arena opponent entry and the reply that lists the opponents a search found. The
 * reply keeps the entries in a list stored under the JSON key n.
 */
namespace NetCommon
{
	[System.Serializable]
	public class ArenaRivalInfo
	{
		/// <summary>
		/// Properties are JSON-ignored, so the keys de, s, w, n and b are what gets serialized.
		/// Renaming a field changes the wire format; renaming a property does not.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public long SN { get { return de; } set { de = value; } }
		public long de;
		[Newtonsoft.Json.JsonIgnore]
		public int SummonerType { get { return s; } set { s = value; } }
		public int s;
		[Newtonsoft.Json.JsonIgnore]
		public int Rank { get { return w; } set { w = value; } }
		public int w;
		[Newtonsoft.Json.JsonIgnore]
		public string NickName { get { return n; } set { n = value; } }
		public string n;
		[Newtonsoft.Json.JsonIgnore]
		public int BattlePower { get { return b; } set { b = value; } }
		public int b;
	}

	//아레나 -> 상대 검색
	[System.Serializable]
	public class S2C_Arena_RivalList : HTTP_S2C_PacketBase
	{
		public S2C_Arena_RivalList(): base(PacketType.Arena_RivalList)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public System.Collections.Generic.List<ArenaRivalInfo> InfoList { get { return n; } set { n = value; } }
		/// <summary>
		/// Starts as an empty list, so a reply with no opponents serializes an empty array unless
		/// the setter assigns null.
		/// </summary>
		public System.Collections.Generic.List<ArenaRivalInfo> n = new System.Collections.Generic.List<ArenaRivalInfo>();
	}
}
