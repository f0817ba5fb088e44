/*
 * Game-server cheat request carrying a sub-type number in s and an experience amount in x.
 */
using System;
using NetCommon.Cheat;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_Cheat : HTTP_C2S_GamePacket
	{
		public int s;
		public int x;

		public C2S_Cheat() : base( PacketType.Cheat ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_Cheat );
			}
		}

		/// <summary>
		/// s is a plain int, so this cast neither checks nor rejects numbers with no Cheat_SubType
		/// member; any value round-trips unchanged.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public Cheat_SubType CheatSubType
		{
			get
			{
				return (Cheat_SubType)s;
			}
			set
			{
				s = (int)value;
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public int Exp
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
	}
}
