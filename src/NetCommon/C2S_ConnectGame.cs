/*
 * Asks the Auth server, in a request marked UseHttps, to connect to a game server. The server ID
 * travels in s, and GameServerID is its JsonIgnore alias for code.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Auth )]
	[UseHttps]
	public class C2S_ConnectGame : HTTP_C2S_AuthPacket
	{
		/// <summary>
		/// Defaults to 0 until GameServerID is assigned.
		/// </summary>
		public int s = 0;	//서버ID

		public C2S_ConnectGame() : base( PacketType.ConnectGame ) {}

		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_ConnectGame );
			}
		}

        [Newtonsoft.Json.JsonIgnore]
        public int GameServerID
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
