/*
 * Request for reviving a hero by ID through the ruby path, paired with S2C_Hero_RebirthByRuby.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 루비 부활 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_RebirthByRuby : HTTP_C2S_GamePacket
    {
        public C2S_Hero_RebirthByRuby() : base(PacketType.Hero_RebirthByRuby)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_RebirthByRuby); } }

        /// <summary>
        /// 부활할 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The sole body field, with the same hero ID shape as the time-based revive request; the
        /// two differ only in packet kind.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
