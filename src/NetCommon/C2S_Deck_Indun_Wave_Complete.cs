using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_Wave_Complete
    /// <summary>
    /// Reports the end of one wave, with the wave number, the farming result and the heroes'
    /// remaining HP.
    /// </summary>
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Wave_Complete : HTTP_C2S_GamePacket
    {
        /// <summary>
        /// Message identity, paired with S2C_Deck_Indun_Wave_Complete.
        /// </summary>
        public C2S_Deck_Indun_Wave_Complete() : base(PacketType.Deck_Indun_Wave_Complete)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        /// <summary>
        /// Only the fields are serialized. These properties just map readable names onto them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Wave_Complete); } }

        /// <summary>
        /// 영웅들의 남은 HP
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int[] HeroHp { get { return h; } set { h = value; } }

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
        /// 농장 던전의 경우 전투 결과(성공 여부)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public StageResultType FarmingResult { get { return p; } set { p = value; } }

        /// <summary>
        /// 지옥모드인지?
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsHell { get { return l; } set { l = value; } }

        /// <summary>
        /// 현재 매치한 웨이브 단계 (덱 용도)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Wave { get { return w; } set { w = value; } }
        #endregion

        #region 요청 파라미터
        public int d;       // DeckID
        public int i;       // IndunID
        public int s;       // StageID
        /// <summary>
        /// Serialized as the enum's number by default, so the order of StageResultType values
        /// matters.
        /// </summary>
        public StageResultType p;   // FarmingResult
        /// <summary>
        /// Here the hell flag uses key l, because h holds the HP array in this message.
        /// </summary>
        public bool l;      // IsHell
        /// <summary>
        /// The wave number is sent as given. Nothing here checks its range.
        /// </summary>
        public int w;       // Wave
        /// <summary>
        /// Four zero entries unless replaced. Setting HeroHp swaps in the caller's array.
        /// </summary>
        public int[] h = new int[4]; // HeroHp
        #endregion
    }
    #endregion
}
