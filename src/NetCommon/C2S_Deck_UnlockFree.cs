/*
 * Request for unlocking a deck slot without cost, carrying only the deck number and naming
 * S2C_Deck_UnlockFree as its response.
 */
using UnityEngine;
using System;
using NetCommon;

namespace NetCommon
{
    #region 덱 무료 잠금해제
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_UnlockFree : HTTP_C2S_GamePacket
    {
        public C2S_Deck_UnlockFree() : base(PacketType.Deck_UnlockFree)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Deck_UnlockFree); } }

        /// <summary>
        /// 해금할 덱 번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The sole JSON field. The DeckID property wraps it and is itself ignored, so an unset
        /// request sends 0.
        /// </summary>
        public int d; // DeckID
        #endregion
    }
    #endregion
}
