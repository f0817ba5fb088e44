/*
 * Server reply for a free deck unlock. It has the same d and d1 layout as the paid unlock but no
 * ruby field, and AddHeroInfo may be null.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Deck_UnlockFree : HTTP_S2C_PacketBase
	{
		public S2C_Deck_UnlockFree() : base(PacketType.Deck_UnlockFree)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
		[Newtonsoft.Json.JsonIgnore] public DeckInfo DeckInfo { get { return d; } set { d = value; } }
		public DeckInfo d = new DeckInfo();

		[Newtonsoft.Json.JsonIgnore]
		public HeroInfo AddHeroInfo { get { return d1; } set { d1 = value; } }
		public HeroInfo d1;
	}
}
