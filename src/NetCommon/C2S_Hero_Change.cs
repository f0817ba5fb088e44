using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 덱 바꾸기 요청
    /// <summary>
    /// Places a hero into a deck slot, or clears the slot, and sends the slot hero's HP.
    /// </summary>
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_Change : HTTP_C2S_GamePacket
    {
        /// <summary>
        /// Message identity, paired with S2C_Hero_Change.
        /// </summary>
        public C2S_Hero_Change() : base(PacketType.Hero_Change)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        /// <summary>
        /// Ignored by JSON. The fields below are what is sent.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_Change); } }

        /// <summary>
        /// 덱 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckID { get { return d; } set { d = value; } }

        /// <summary>
        /// 덱9 슬롯중의 하나, 0 ~ 8
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckHeroSlot { get { return h1; } set { h1 = value; } }

        /// <summary>
        /// 덱 슬롯 영웅의 HP
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckHeroHP { get { return u; } set { u = value; } }

        /// <summary>
        /// 덱9 슬롯에 이 HeroID를 넣어줌, -1이면 공란
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int WarehouseHeroID { get { return h2; } set { h2 = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// Note the key order here: h1 is the slot, h2 is the hero ID and u is the HP.
        /// </summary>
        public int d; // DeckID
        /// <summary>
        /// The slot index should be 0 to 8. Nothing here enforces that range.
        /// </summary>
        public int h1; // DeckHeroSlot
        /// <summary>
        /// -1 means the slot is left empty.
        /// </summary>
        public int h2; // WarehouseHeroID
        public int u; // DeckHeroHP
        #endregion
    }
    #endregion
}
