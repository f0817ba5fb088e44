/*
 * Server reply for awakening a hero, returning the hero ID, its total awaken count and an item
 * info (created empty) under the keys h, g and i.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Hero_Awake : HTTP_S2C_PacketBase
	{
		public S2C_Hero_Awake(): base(PacketType.Hero_Awake)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore] public int HeroID { get { return h; }set { h = value; } }
		public int h;
		[Newtonsoft.Json.JsonIgnore] public int AwakeCountTotal { get { return g; }set { g = value; } }
		public int g;
		[Newtonsoft.Json.JsonIgnore] public ItemInfo ItemInfo { get { return i; }set { i = value; } }
		public ItemInfo i = new ItemInfo();
	}

}
