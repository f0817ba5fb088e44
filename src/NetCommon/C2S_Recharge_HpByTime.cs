/*
 * Parameterless request for the time-based HP recharge, which adds no body fields and pairs itself
 * with S2C_Recharge_HpByTime.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 회복요청(광고)
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Recharge_HpByTime : HTTP_C2S_GamePacket
    {
        public C2S_Recharge_HpByTime() : base(PacketType.Recharge_HpByTime)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Recharge_HpByTime); } }
        #endregion
    }
    #endregion
}
