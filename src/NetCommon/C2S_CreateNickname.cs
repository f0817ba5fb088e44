/*
 * Submits a nickname to the Game server in field d, which code reads and writes through Nickname.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Game )]
	public class C2S_CreateNickname : HTTP_C2S_GamePacket
	{
		/// <summary>
		/// No initializer, so it stays null until Nickname is assigned.
		/// </summary>
		public string d;

		public C2S_CreateNickname() : base( PacketType.CreateNickname ) { }
	
		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_CreateNickname );
			}
		}

        [Newtonsoft.Json.JsonIgnore]
        public string Nickname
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
