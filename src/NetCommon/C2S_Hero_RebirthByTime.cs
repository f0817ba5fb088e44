/*
 * Request for reviving a hero by ID through the time-based path, mapped to S2C_Hero_RebirthByTime.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 광고 부활 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_RebirthByTime : HTTP_C2S_GamePacket
    {
        public C2S_Hero_RebirthByTime() : base(PacketType.Hero_RebirthByTime)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_RebirthByTime); } }

        /// <summary>
        /// 캐릭터 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The hero ID sent in the body. The packet kind passed to the base, not this field, is
        /// what separates this request from the ruby revive.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
