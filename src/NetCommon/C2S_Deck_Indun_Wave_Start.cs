/*
 * Request sent when a wave of a dungeon stage begins, carrying deck, dungeon, stage, mode and the
 * wave number. Each property reads and writes one short field directly, and the fields alone form
 * the JSON body. GetS2CType ties the request to its response class.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_Wave_Start
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Wave_Start : HTTP_C2S_GamePacket
    {
        /// <summary>
        /// Only hands the packet kind to the base, so every parameter starts at 0 or false until
        /// the caller sets it.
        /// </summary>
        public C2S_Deck_Indun_Wave_Start() : base(PacketType.Deck_Indun_Wave_Start)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Wave_Start); } }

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
        /// 지옥모드인지
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsHell { get { return h; } set { h = value; } }

        /// <summary>
        /// 현재 매치한 웨이브 단계 (덱 용도)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Wave { get { return w; } set { w = value; } }
        #endregion

        #region 요청 파라미터
        public int d; // DeckID
        public int i; // IndunID
        public int s; // StageID
        public bool h; // IsHell
        /// <summary>
        /// Wave index, with no range check here; 0 is sent if Wave is never set.
        /// </summary>
        public int w; // Wave
        #endregion
    }
    #endregion
}
