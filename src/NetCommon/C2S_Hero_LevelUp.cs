/*
 * Request for levelling up a single hero by ID, whose reply is read as S2C_Hero_LevelUp.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 영웅 레벨업요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_LevelUp : HTTP_C2S_GamePacket
    {
        public C2S_Hero_LevelUp() : base(PacketType.Hero_LevelUp)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_LevelUp); } }

        /// <summary>
        /// 대상이 되는 영웅ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The hero ID as serialized. HeroID is a JsonIgnore alias for it, so it defaults to 0.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
