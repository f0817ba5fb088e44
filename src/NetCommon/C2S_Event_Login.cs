/*
 * Parameterless request for the login event, which adds no fields of its own and only maps itself
 * to S2C_Event_Login.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Event_Login
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Event_Login : HTTP_C2S_GamePacket
    {
        public C2S_Event_Login() : base(PacketType.Event_Login)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Event_Login); } }
        #endregion
    }
    #endregion
}
