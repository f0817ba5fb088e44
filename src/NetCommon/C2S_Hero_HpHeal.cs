/*
 * Request for restoring one hero's HP, identified by hero ID, with S2C_Hero_HpHeal as its
 * response.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 영웅 피회복(루비)요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_HpHeal : HTTP_C2S_GamePacket
    {
        public C2S_Hero_HpHeal() : base(PacketType.Hero_HpHeal)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_HpHeal); } }

        /// <summary>
        /// 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The hero ID in the body. The HeroID property forwards here, and 0 is sent if it is never
        /// assigned.
        /// </summary>
        public int d; // HeroID
        #endregion
    }

    #endregion
}
