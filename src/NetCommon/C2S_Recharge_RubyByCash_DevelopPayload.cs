/*
 * Request for a ruby recharge meant for development use. It carries only a package ID, with no
 * receipt field, and is mapped to S2C_Recharge_RubyByCash_DevelopPayload.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 루비충전요청 (개발환경에서만 사용 가능)
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Recharge_RubyByCash_DevelopPayload : HTTP_C2S_GamePacket
    {
        public C2S_Recharge_RubyByCash_DevelopPayload() : base(PacketType.Recharge_RubyByCash_DevelopPayload)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Recharge_RubyByCash_DevelopPayload); } }

        /// <summary>
        /// 패키지 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int PackageId { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The package ID and the only body field. PackageId forwards here, and it defaults to 0.
        /// </summary>
        public int d; // PackageId
        #endregion
    }
    #endregion
}
