/*
 * Request for promoting a hero's equipment, carrying only the hero ID and mapped to
 * S2C_Hero_EquipmentPromotion.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 장비 승급 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_EquipmentPromotion : HTTP_C2S_GamePacket
    {
        public C2S_Hero_EquipmentPromotion() : base(PacketType.Hero_EquipmentPromotion)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_EquipmentPromotion); } }

        /// <summary>
        /// 승급하고자 하는 영웅
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The only serialized parameter; no equipment slot is sent, only the hero.
        /// </summary>
        public int d; // HeroID
        #endregion
    }
    #endregion
}
