/*
 * Parameterless request for the review event, whose body holds nothing beyond what the base packet
 * carries; its response is S2C_Event_Review.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Event_Review
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Event_Review : HTTP_C2S_GamePacket
    {
        public C2S_Event_Review() : base(PacketType.Event_Review)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Event_Review); } }
        #endregion
    }
    #endregion
}
