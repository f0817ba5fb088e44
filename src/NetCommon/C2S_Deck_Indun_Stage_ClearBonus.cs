/*
 * Request for claiming a dungeon stage's clear bonus, identified by deck, dungeon, stage and mode.
 * The properties are JsonIgnore pass-throughs to the short fields, so only d, i, s and ss go into
 * the body. GetS2CType pairs the request with its response class.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_Stage_ClearBonus
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Stage_ClearBonus : HTTP_C2S_GamePacket
    {
        public C2S_Deck_Indun_Stage_ClearBonus() : base(PacketType.Deck_Indun_Stage_ClearBonus)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Stage_ClearBonus); } }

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
        /// <summary>
        /// These are value-type fields, so any ID left unassigned is sent as 0 rather than omitted.
        /// </summary>
        public int d;       // DeckID
        public int i;       // IndunID
        public int s;       // StageID
        /// <summary>
        /// Left at false, the bool default, the request names normal mode.
        /// </summary>
        public bool ss;     // IsHell
        #endregion
    }
    #endregion
}
