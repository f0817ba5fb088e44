/*
 * Request for exchanging ruby for coins by package ID, answered with S2C_Recharge_CoinByRuby.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 코인교환요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Recharge_CoinByRuby : HTTP_C2S_GamePacket
    {
        public C2S_Recharge_CoinByRuby() : base(PacketType.Recharge_CoinByRuby)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Recharge_CoinByRuby); } }

        /// <summary>
        /// 교환할 패키지 아이디
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int PackageId { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The package ID to exchange. PackageId is a JsonIgnore wrapper around it, so the key in
        /// the body is this field's name.
        /// </summary>
        public int d; // PackageId
        #endregion
    }
    #endregion
}
