/*
 * Request for starting a farming dungeon run with a chosen deck, dungeon and stage, optionally
 * borrowing a friend's support deck. Callers set the PascalCase properties, which read and write
 * the short public fields directly. Those fields are what Newtonsoft.Json writes into the body,
 * and GetS2CType tells the caller which response class to expect.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region 농장 던전 시작
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Farming_Start : HTTP_C2S_GamePacket
    {
        public C2S_Deck_Indun_Farming_Start() : base(PacketType.Deck_Indun_Farming_Start)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Farming_Start); } }

        /// <summary>
        /// 덱 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckID { get { return d; } set { d = value; } }

        /// <summary>
        /// 던전 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int IndunID { get { return i; } set { i = value; } }

        /// <summary>
        /// 스테이지 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int StageID { get { return s; } set { s = value; } }

        /// <summary>
        /// 친구의 UID, 없으면 0
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long FriendUID { get { return ud; } set { ud = value; } }

        /// <summary>
        /// 친구의 용병 덱 2를 참조하고 싶으면 2, 아니면 -1
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SupportDeckID { get { return u3; } set { u3 = value; } }
        #endregion

        #region 요청 파라미터
        public int d;       // DeckID
        public int i;       // IndunID
        public int s;       // StageID
        /// <summary>
        /// Friend UID, left at the long default of 0 when no friend is used.
        /// </summary>
        public long ud;
        /// <summary>
        /// Starts at -1, so a request that never sets SupportDeckID asks for no friend deck.
        /// </summary>
        public int u3 = -1; // SupportDeckID
        #endregion
    }
    #endregion
}
