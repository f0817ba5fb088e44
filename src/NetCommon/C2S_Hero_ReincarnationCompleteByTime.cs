/*
 * Request for finishing a passive reroll through the time-based path, sending only the hero ID and
 * reading S2C_Hero_ReincarnationCompleteByTime back.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 패시브 바꾸기 완료(광고)
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_ReincarnationCompleteByTime : HTTP_C2S_GamePacket
    {
        public C2S_Hero_ReincarnationCompleteByTime() : base(PacketType.Hero_ReincarnationCompleteByTime)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_ReincarnationCompleteByTime); } }

        /// <summary>
        /// 어떤 용병을 선택해서 돌림?
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The single serialized field. HeroID reads and writes it directly, so an unset request
        /// carries 0.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
