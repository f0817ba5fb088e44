/*
 * Request for enchanting one piece of a hero's equipment, chosen by hero ID and equipment slot,
 * and answered with S2C_Hero_EquipmentEnchant.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 원하는 영웅 장비 강화 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_EquipmentEnchant : HTTP_C2S_GamePacket
    {
        public C2S_Hero_EquipmentEnchant() : base(PacketType.Hero_EquipmentEnchant)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_EquipmentEnchant); } }

        /// <summary>
        /// 원하는 영웅 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return d; } set { d = value; } }

        /// <summary>
        /// 1 if weapon, 2 if armor
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int EquipID { get { return e; } set { e = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// Both fields are ints that default to 0, so each must be assigned before sending.
        /// </summary>
        public int d; // HeroID
        /// <summary>
        /// Slot selector: 1 is weapon and 2 is armor, per the property's contract, so the default 0
        /// names neither.
        /// </summary>
        public int e; // EquipID
        #endregion
    }
    #endregion
}
