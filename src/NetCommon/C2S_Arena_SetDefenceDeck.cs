/*
 * Sends to the Game server the deck ID to set as the arena defence deck.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )] 
	public class C2S_Arena_SetDefenceDeck : HTTP_C2S_GamePacket
	{
		/// <summary>
		/// Serialized under the key d; DeckID is JsonIgnore, so the value appears once in the body.
		/// </summary>
		public int d;

		public C2S_Arena_SetDefenceDeck() : base( PacketType.Arena_SetDefenceDeck ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_SetDefenceDeck );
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
	}
}
