/*
 * Reply to ConnectGame carrying the game server base URL under f, an AES password under p2 and an
 * instance id under u.
 */
using System;
using Newtonsoft.Json;


namespace NetCommon
{
    [Serializable]
    public class S2C_ConnectGame : HTTP_S2C_PacketBase
    {
		public string               f;

        public string               p2; // 초기 보안 암호화 Key. 접속 후 비밀번호도 변경하여 새로 암호화 접속함.
		
		public long                 u;
        public S2C_ConnectGame() 
			: base(PacketType.ConnectGame)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
        [JsonIgnore]
        public string BaseURL_Game
        {
            get { return f; }
            set { f = value; }
        }

        /// <summary>
        /// Same property name as HTTP_C2S_GamePacket.InstanceID, but this reply uses key u while
        /// requests use ig.
        /// </summary>
        [JsonIgnore]
        public long InstanceID
        {
            get { return u; }
            set { u = value; }
        }

        [JsonIgnore]
        public string AesPassword
        {
            get { return p2; }
            set { p2 = value; }
        }
    }
}
