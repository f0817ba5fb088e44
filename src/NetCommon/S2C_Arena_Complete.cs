namespace NetCommon
{
    /// <summary>
    ///	아레나 플레이 결과에 대한 응답
    /// </summary>
    [System.Serializable]
    public class S2C_Arena_Complete : HTTP_S2C_PacketBase
    {
        // 플레이일에 소비된 주화 개수
        public int dc;

        // 승자에게 지급된 주화 개수
        public int c;

        // 패자에게 지급된 주화 개수
        public int cd;

        // 소환사 경험치
        public int cs;

        // 아레나 금일 플레이횟수
        public int at;

        // 플레이 중인 덱 인덱스
        public int d;

        // 결과
        public bool b;

        /// <summary>
        /// Starts as Success until a received er replaces it.
        /// </summary>
        public S2C_Arena_Complete() : base(PacketType.Arena_Complete)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }

        /// <summary>
        /// 아레나 플레이를 위해 소비된 주화 개수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Coin
        {
            get { return dc; }
            set { dc = value; }
        }

        /// <summary>
        /// 승리시 획득한 주화 개수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CoinGetWinner
        {
            get { return c; }
            set { c = value; }
        }

        /// <summary>
        /// 패배시 획득한 주화 개수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CoinGetLoser
        {
            get { return cd; }
            set { cd = value; }
        }

        /// <summary>
        /// 소환사 경험치
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int SummonerExp
        {
            get { return cs; }
            set { cs = value; }
        }

        /// <summary>
        /// 아레나 금일 플레이횟수
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ArenaDailyPlayCount
        {
            get { return at; }
            set { at = value; }
        }

        /// <summary>
        /// 플레이 중인 덱 인덱스
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DeckID
        {
            get { return d; }
            set { d = value; }
        }

        /// <summary>
        /// 결과 승패 여부
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsWin
        {
            get { return b; }
            set { b = value; }
        }
    }
}
