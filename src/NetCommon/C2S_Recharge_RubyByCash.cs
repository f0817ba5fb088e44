/*
 * Request for a paid ruby recharge, sending the package ID together with the store receipt and
 * reading S2C_Recharge_RubyByCash back.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 루비 충전 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Recharge_RubyByCash : HTTP_C2S_GamePacket
    {
        public C2S_Recharge_RubyByCash() : base(PacketType.Recharge_RubyByCash)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Recharge_RubyByCash); } }

        /// <summary>
        /// 패키지 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int PackageId { get { return d; } set { d = value; } }

        /// <summary>
        /// IOS : 영수증, AOS : JSON
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Receipt { get { return s; } set { s = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The package being bought; 0 when unset.
        /// </summary>
        public int d;       // PackageId
        /// <summary>
        /// Receipt text whose format depends on the device platform, per the Receipt property; it
        /// stays null unless assigned.
        /// </summary>
        public string s;    // Receipt
        #endregion
    }
    #endregion
}
