/*
 * Parameterless request for an HP recharge through the ruby path, which names
 * S2C_Recharge_HpByRuby as the reply and adds no fields.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 회복요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Recharge_HpByRuby : HTTP_C2S_GamePacket
    {
        public C2S_Recharge_HpByRuby() : base(PacketType.Recharge_HpByRuby)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Recharge_HpByRuby); } }
        #endregion
    }
    #endregion
}
