/*
 * Request for unlocking a deck slot by number, paired with S2C_Deck_Unlock through GetS2CType.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region 덱 잠금해제
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Unlock : HTTP_C2S_GamePacket
    {
        public C2S_Deck_Unlock() : base(PacketType.Deck_Unlock)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Unlock); } }

        /// <summary>
        /// 해금할 덱 번호
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The only serialized parameter. DeckID is just an alias for it, so 0 is sent if it is
        /// never set.
        /// </summary>
        public int d; // DeckID
        #endregion
    }
    #endregion
}
