using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_Stage_Start
    /// <summary>
    /// Request to start a dungeon stage, optionally with a friend's support deck.
    /// </summary>
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Stage_Start : HTTP_C2S_GamePacket
    {
        /// <summary>
        /// Message identity, paired with S2C_Deck_Indun_Stage_Start.
        /// </summary>
        public C2S_Deck_Indun_Stage_Start() : base(PacketType.Deck_Indun_Stage_Start)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        /// <summary>
        /// Ignored properties. The fields below alone form the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Stage_Start); } }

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
        /// 지옥모드일 경우 true, 아닐 경우 false
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsHellMode { get { return h; } set { h = value; } }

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
        /// <summary>
        /// In this message h is the hell-mode flag. In the complete messages, h is the HP array.
        /// </summary>
        public int d;     // DeckID
        public int i;     // IndunID
        public int s;     // StageID
        public bool h;   // IsHellMode
        /// <summary>
        /// FriendUID. The default of 0 means no friend.
        /// </summary>
        public long ud;
        /// <summary>
        /// The default of -1 means no support deck unless SupportDeckID is set.
        /// </summary>
        public int u3 = -1; // SupportDeckID
        #endregion
    }
    #endregion
}
