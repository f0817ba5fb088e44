/*
 * Server reply for unlocking a deck with ruby. It returns the ruby value, the new deck info and an
 * added hero, and the added hero stays null unless set.
 */
namespace NetCommon
{
	[System.Serializable]
	public class S2C_Deck_Unlock : HTTP_S2C_PacketBase
	{
		public S2C_Deck_Unlock() : base(PacketType.Deck_Unlock)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

		[Newtonsoft.Json.JsonIgnore]
		public int Ruby { get { return r; } set { r = value; } }
		public int r;

		[Newtonsoft.Json.JsonIgnore] public DeckInfo DeckInfo { get { return d; } set { d = value; } }
		public DeckInfo d = new DeckInfo();

		[Newtonsoft.Json.JsonIgnore]
		public HeroInfo AddHeroInfo { get { return d1; } set { d1 = value; } }
		public HeroInfo d1;
	}
}
