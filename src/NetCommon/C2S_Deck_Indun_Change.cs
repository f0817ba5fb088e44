/*
 * Tells the Game server which deck to use for an Indun and stage. DeckID, IndunID and StageID are
 * JsonIgnore aliases of d, i and si.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Deck_Indun_Change : HTTP_C2S_GamePacket
	{
		public int d;
		public int i;
		/// <summary>
		/// Here the stage goes out under si, while the farming-complete request sends its StageID
		/// under s.
		/// </summary>
		public int si;
	
		public C2S_Deck_Indun_Change() : base( PacketType.Deck_Indun_Change ) {}

		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Deck_Indun_Change );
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
				return si;
			}
			set
			{
				si = value;
			}
		}
	}
}
