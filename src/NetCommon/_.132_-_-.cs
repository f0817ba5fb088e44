/*
 * Server reply for the daily reset, returning the arena play count, treasure info, daily quest
 * list and shop refresh count. Keys d0, d7 and sr match the keys the cheat reply uses for the same
 * data.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_DailyReloading : HTTP_S2C_PacketBase
	{
		public S2C_DailyReloading(): base(PacketType.DailyReloading)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int ArenaDailyPlayCount { get { return at; } set { at = value; } }
		public int at;
		[Newtonsoft.Json.JsonIgnore]
		public Treasure_Info Treasure_Info { get { return d0; } set { d0 = value; } }
		public Treasure_Info d0 = new Treasure_Info();

		[Newtonsoft.Json.JsonIgnore]
		public Quest_DailyList Quest_DailyList { get { return d7; } set { d7 = value; } }
		public Quest_DailyList d7 = new Quest_DailyList();

		[Newtonsoft.Json.JsonIgnore]
		public int ShopRefreshCount { get { return sr; } set { sr = value; } }
		public int sr;
	}
}
