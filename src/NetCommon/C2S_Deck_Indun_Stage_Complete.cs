/*
 * Request reporting the end of a dungeon stage: the result, the deck, dungeon and stage, each
 * hero's remaining HP, and whether hell mode was played. Each property maps onto one short field
 * that Newtonsoft.Json serializes, and GetS2CType names the matching response class.
 */
using UnityEngine;
using NetCommon;

namespace NetCommon
{
    #region Deck_Indun_Stage_Complete
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Deck_Indun_Stage_Complete : HTTP_C2S_GamePacket
    {
        public C2S_Deck_Indun_Stage_Complete() : base(PacketType.Deck_Indun_Stage_Complete)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Deck_Indun_Stage_Complete); } }

        /// <summary>
        /// 던전 결과 타입
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public StageResultType IndunResultType { get { return r; } set { r = value; } }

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
        /// 영웅들의 남은 HP
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int[] HeroHp { get { return h; } set { h = value; } }

        /// <summary>
        /// 지옥닉인지
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsHellMode { get { return h23; } set { h23 = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// Outcome of the stage, as a StageResultType value.
        /// </summary>
        public StageResultType r;       // IndunResultType
        public int d;       // DeckID
        public int i;       // IndunID
        public int s;       // StageID
        /// <summary>
        /// Starts as four zeros, so an unset report sends four heroes at 0 HP. The HeroHp setter
        /// swaps in the caller's array by reference, so that array's length and any later changes
        /// to it are what get sent.
        /// </summary>
        public int[] h = new int[4]; // HeroHp
        public bool h23;    // IsHellMode
        #endregion
    }
    #endregion
}
