/*
 * Request for removing a rune from a hero's slot, carrying the slot number and hero ID and
 * answered with S2C_Rune_TablePop.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 룬빼기
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Rune_TablePop : HTTP_C2S_GamePacket
    {
        public C2S_Rune_TablePop() : base(PacketType.Rune_TablePop)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Rune_TablePop); } }

        /// <summary>
        /// 슬롯번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SlotId { get { return i; } set { i = value; } }

        /// <summary>
        /// 영웅ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HeroID { get { return h; } set { h = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The slot number. No range is enforced here, and 0 is sent if SlotId is never set.
        /// </summary>
        public int i; // SlotId
        /// <summary>
        /// The hero ID, keyed h in this packet.
        /// </summary>
        public int h; // HeroID
        #endregion
    }
    #endregion
}
