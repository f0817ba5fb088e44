/*
 * Revenge-arena request for the Game server carrying a deck ID in d and a serial number in s.
 * DeckID and SN are JsonIgnore aliases, so the body holds just d and s.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_Revenge : HTTP_C2S_GamePacket
	{
		/// <summary>
		/// Neither field has an initializer; both stay 0 until set.
		/// </summary>
		public int d;
		public long s;	//SN

		public C2S_Arena_Revenge() : base( PacketType.Arena_Revenge ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_Revenge );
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
	}
}
