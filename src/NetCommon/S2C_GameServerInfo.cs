/*
 * Server list reply: GameServerInfo rows, each with an id under i and a character-exists flag
 * under c, plus a serverId.
 */
namespace NetCommon
{
	using System;
	using Newtonsoft.Json;
	using System.Collections.Generic;
	
	[Serializable]
	public class GameServerInfo
	{
	    public int                  i;
		
		public bool                 c;
	    public GameServerInfo() 
		{

		}

		[JsonIgnore]
		public int ID
		{
		    get { return i; }
		    set { i = value; }
		}

		[JsonIgnore]
		public bool CharacterExist
		{
		    get { return c; }
		    set { c = value; }
		}
	}
	
	[Serializable]
	public class S2C_GameServerInfo : HTTP_S2C_PacketBase
	{
		/// <summary>
		/// Unlike the other fields, this one has no wrapper and goes to the JSON under its full
		/// name, serverId.
		/// </summary>
		public int serverId;
        /// <summary>
        /// Starts empty, so InfoList is non-null when s is absent.
        /// </summary>
        public List<GameServerInfo> s = new List<GameServerInfo>();
		public S2C_GameServerInfo() : base(PacketType.GameServerInfo)
		{
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}

        [JsonIgnore]
		public List<GameServerInfo> InfoList
		{
		    get { return s; }
		    set { s = value; }
		}
	}
}
