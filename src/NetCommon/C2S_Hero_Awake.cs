/*
 * Request for awakening a hero, naming which owned hero ID should be kept as the result; it is
 * mapped to S2C_Hero_Awake.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 영웅 각성요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_Awake : HTTP_C2S_GamePacket
    {
        public C2S_Hero_Awake() : base(PacketType.Hero_Awake)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_Awake); } }

        /// <summary>
        /// 여러 후보중 "각성" 되어 남는 보유 영웅 "우선순위용" ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The only field in the body. The HeroID property is an ignored alias, so 0 goes out if it
        /// is never set.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
