/*
 * Reports an arena battle result to the Game server: serial number, deck, survivors on each side,
 * win flag, revenge flag and per-hero HP ratios. Newtonsoft serializes the short public fields as
 * the JSON keys, while every property here is JsonIgnore and only renames a field for code, so
 * renaming a field changes the wire format.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Arena_Complete : HTTP_C2S_GamePacket
	{
		public long s = 0; //SN
		public int d = 0; //DeckID
		public int f1 = 0; //AliveCountAlly(FriendlyCount)
		public int f2 = 0; //AliveCountEnemy(EnemyCount)
		/// <summary>
		/// No initializer, so a new packet reports false until IsWin is set.
		/// </summary>
		public bool b;	//win
		public bool isr = false; //IsRevengeArenaComplete
		/// <summary>
		/// Starts as four zeros; the HeroHp setter swaps in the whole array, so after that its
		/// length and whether it is null depend on the caller.
		/// </summary>
		public int[] h = new int[4];	//Hero HP Ratio

		public C2S_Arena_Complete() : base( PacketType.Arena_Complete ) { }
	
		/// <summary>
		/// JsonIgnore keeps this Type-valued property out of the request body.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Arena_Complete );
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
		public bool IsWin
		{
			get
			{
				return b;
			}
			set
			{
				b = value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int AliveCountAlly
		{
			get
			{
				return f1;
			}
			set
			{
				f1 = value;
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		public int AliveCountEnemy
		{
			get
			{
				return f2;
			}
			set
			{
				f2 = value;
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		public int[] HeroHp
		{
			get
			{
				return h;
			}
			set
			{
				h = value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public bool IsRevengeArenaComplete
		{
			get
			{
				return isr;
			}
			set
			{
				isr = value;
			}
		}
	}
}
