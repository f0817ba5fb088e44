/*
 * Client request for a server session. Its ServerType.Session and UseHttps attributes make
 * GetServerType return Session and IsHttps return true.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
    //서버 세션을 가져옴
    [Serializable]
    [ServerType(ServerType.Session)]
    [UseHttps]
    public class C2S_ConnectSession : HTTP_C2S_PacketBase
    {
        public C2S_ConnectSession() : base(PacketType.ConnectSession)
        {

        }

        [JsonIgnore]
        public override System.Type GetS2CType
        {
            get { return typeof(S2C_ConnectSession); }
        }
    }
}
