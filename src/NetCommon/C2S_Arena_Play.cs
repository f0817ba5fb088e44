/*
 * Starts an arena match on the Game server with a serial number and deck, and also sends ra, a
 * revenge-arena history UID. SN, DeckID and RevengeArenHistoryUID are JsonIgnore aliases, so only
 * s, d and ra appear in the JSON body.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_Play : HTTP_C2S_GamePacket
	{
		public long s = 0; //SN
		public int d = 0;
		/// <summary>
		/// No initializer, so it is sent as the long default 0 unless RevengeArenHistoryUID is
		/// assigned.
		/// </summary>
		public long ra;	//RevengeArenHistoryUID

		public C2S_Arena_Play() : base( PacketType.Arena_Play ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_Play );
			}
		}

        [Newtonsoft.Json.JsonIgnore]
        public long SN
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
        public long RevengeArenHistoryUID
        {
            get
            {
                return ra;
            }
            set
            {
                ra = value;
            }
        }
	}
}
