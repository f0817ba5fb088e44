/*
 * Request for buying a dungeon ticket for a given deck, dungeon, stage and mode. Only the short
 * fields are serialized, and the properties above them are JsonIgnore aliases. GetS2CType returns
 * the response class to parse.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_TicketBuy
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_TicketBuy : HTTP_C2S_GamePacket
    {
        public C2S_Deck_Indun_TicketBuy() : base(PacketType.Deck_Indun_TicketBuy)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        /// <summary>
        /// Kept out of the JSON like the aliases below it, so each value appears once, under its
        /// field name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_TicketBuy); } }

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
        /// 지옥모드이면 True, 일반모드이면 False
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsHell { get { return ss; } set { ss = value; } }
        #endregion

        #region 요청 파라미터
        public int d;       // DeckID
        public int i;       // IndunID
        public int s;       // StageID
        /// <summary>
        /// Defaults to false, which names normal mode.
        /// </summary>
        public bool ss;     // IsHell
        #endregion
    }
    #endregion
}
