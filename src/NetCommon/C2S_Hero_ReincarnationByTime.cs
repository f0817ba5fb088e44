/*
 * Request for rerolling a hero's passive through the time-based path. It has the same body as the
 * ruby variant, a hero ID plus a second passive ID, but a different packet kind and response
 * class.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 패시브바꾸기 - 시간
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_ReincarnationByTime : HTTP_C2S_GamePacket
    {
        public C2S_Hero_ReincarnationByTime() : base(PacketType.Hero_ReincarnationByTime)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_ReincarnationByTime); } }

        /// <summary>
        /// 어떤 용병을 선택해서 돌림?
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }

        /// <summary>
        /// 2번째 패시브ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroPassiveID { get { return c2; } set { c2 = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The hero to reroll; 0 when unset.
        /// </summary>
        public int d; // HeroID
        /// <summary>
        /// The second passive ID; HeroPassiveID forwards here.
        /// </summary>
        public int c2; // HeroPassiveID
        #endregion
    }
    #endregion
}
