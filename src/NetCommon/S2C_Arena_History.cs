namespace NetCommon
{
    using System;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    //! 아레나 전적 정보 
    [Serializable]
    public class ArenaHistoryInfo
    {
        /// <summary>
        /// Wire keys for one history row. Renaming a field breaks how received data is read.
        /// </summary>
        public long de;

		public int s;

        public bool w;

        public string n;

        public long b;
		
		public int r;

        /// <summary>
        /// These two flags are independent. A row can allow revenge while hearts are short.
        /// </summary>
        public bool rc;        // true일 경우 복수 가능
        public bool dr;        // true일 경우 하트 모자람
        public ArenaHistoryInfo() 
        {
        }
        /// <summary>
        /// 대상자의 고유 넘버. 추후 해당 데이터로 클라이언트 측에서 대상의 상세 이력서 정보를 요청이 가능
        /// </summary>
        [JsonIgnore]
        public long SN
        {
            get { return de; }
            set { de = value; }
        }

        /// <summary>
        /// 상대방의 소환사 훈장
        /// </summary>
        [JsonIgnore]
        public int SummonerType
        {
            get { return s; }
            set { s = value; }
        }

        /// <summary>
        /// 승리 유무
        /// </summary>
        [JsonIgnore]
        public bool IsWin
        {
            get { return w; }
            set { w = value; }
        }

        /// <summary>
        /// 상대방의 닉네임
        /// </summary>
        [JsonIgnore]
        public string NickName
        {
            get { return n; }
            set { n = value; }
        }

        /// <summary>
        /// 대전한 시점(UTC기준 초단위)
        /// </summary>
        [JsonIgnore]
        public long BattleDateTimeSec
        {
            get { return b; }
            set { b = value; }
        }
		
        /// <summary>
        /// 순위의 변동치. (-)면 상승, (+)면 하락.
        /// </summary>
        [JsonIgnore]
        public int RankDelta
        {
            get { return r; }
            set { r = value; }
        }

        [JsonIgnore]
        public bool CanRevenge
        {
            get { return rc; }
            set { rc = value; }
        }

        [JsonIgnore]
        public bool DoRevenge
        {
            get { return dr; }
            set { dr = value; }
        }
    }
    
	[Serializable]
	public class S2C_Arena_History : HTTP_S2C_PacketBase
	{
	    /// <summary>
	    /// Starts empty, so a reply without h yields an empty list rather than null.
	    /// </summary>
	    public List<ArenaHistoryInfo> h = new List<ArenaHistoryInfo>();
	    public S2C_Arena_History() : base(PacketType.Arena_History)
	    {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
	    }
		
        /// <summary>
        /// 아레나 리스트
        /// </summary>
        [JsonIgnore]
        public List<ArenaHistoryInfo> InfoList
        {
            get { return h ; }
            set { h = value; }
        }
	}
}
