/*
 * Reports the end of an Indun farming run to the Game server with the deck, Indun, stage and a
 * FarmingEndType value. Only the fields d, i, s and q are serialized; the same-named properties
 * are JsonIgnore aliases.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Deck_Indun_Farming_Complete : HTTP_C2S_GamePacket
	{
		public int d;
		public int i;
		public int s;
		/// <summary>
		/// Holds the enum directly with no initializer, so it starts at the FarmingEndType value
		/// numbered 0.
		/// </summary>
		public FarmingEndType q;
		
		public C2S_Deck_Indun_Farming_Complete() : base( PacketType.Deck_Indun_Farming_Complete ) { }

		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Deck_Indun_Farming_Complete );
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int DeckID
		{
			get
			{
				return d;
			}
			set
			{
				d = value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int IndunID
		{
			get
			{
				return i;
			}
			set
			{
				i = value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int StageID
		{
			get
			{
				return s;
			}
			set
			{
				s = value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public FarmingEndType FarmingEndType
		{
			get
			{
				return q;
			}
			set
			{
				q = value;
			}
		}
	}
}
