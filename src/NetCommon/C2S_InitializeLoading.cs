/*
 * Parameterless request for the initial loading step, which declares no body fields and only binds
 * itself to S2C_InitializeLoading as the response to parse.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region InitializeLoading
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_InitializeLoading : HTTP_C2S_GamePacket
    {
        public C2S_InitializeLoading() : base(PacketType.InitializeLoading)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_InitializeLoading); } }
        #endregion
    }
    #endregion
}
