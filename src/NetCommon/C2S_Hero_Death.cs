/*
 * Request for releasing a hero by ID, answered with S2C_Hero_Death.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 영웅 내보내기 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_Death : HTTP_C2S_GamePacket
    {
        public C2S_Hero_Death() : base(PacketType.Hero_Death)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_Death); } }
        /// <summary>
        /// 내보낼 용병ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// This packet keeps the hero ID in a field named h rather than d. The HeroID property
        /// hides that, but the field name is still the JSON key.
        /// </summary>
        public int h; // HeroID
        #endregion
    }
    #endregion
}
