/*
 * Server reply granting a stage clear bonus: the bonus item, created as an empty ItemInfo, and the
 * deck ID, under the keys b and d.
 */
namespace NetCommon
{
	//스테이지 클리어 후 보상
	[System.Serializable]
	public class S2C_Deck_Indun_Stage_ClearBonus : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Indun_Stage_ClearBonus() : base(PacketType.Deck_Indun_Stage_ClearBonus)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public ItemInfo BonusItemInfo { get { return b; } set { b = value; } }
		public ItemInfo b = new ItemInfo();

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID { get { return d; } set { d = value; } }
		public int d;
	}
}
