namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Arena status reply. Each field's meaning is in the comment beside it.
    /// </summary>
    [Serializable]
    public class S2C_Arena_Info : HTTP_S2C_PacketBase
    {
        // 금주 아레나 순위
        public int d;

        // 잔여 도전 횟수
        public int t;

        // 대전 대기 시간 (UTC 기준)
        public long tt;

        // 금일 아레나 플레이 횟수
        public int at;

        // 총 아레나 플레이 횟수
        public int att;

        // 아레나 금일 추가 플레이 가능 횟수
        public int rt;

        // 세팅된 방어덱 인덱스
        public int dg;

        public S2C_Arena_Info() : base(PacketType.Arena_Info)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }

        /// <summary>
        /// 금주 아레나 순위
        /// </summary>
        [JsonIgnore]
        public int Rank
        {
            get { return d; }
            set { d = value; }
        }

        /// <summary>
        /// 잔여 도전 횟수
        /// </summary>
        [JsonIgnore]
        public int RemainTryCount
        {
            get { return t; }
            set { t = value; }
        }

        /// <summary>
        /// 대전 대기 시간 (UTC 기준)
        /// </summary>
        [JsonIgnore]
        public long ExpireCooltimeSec
        {
            get { return tt; }
            set { tt = value; }
        }

        /// <summary>
        /// 금일 아레나 플레이 횟수
        /// </summary>
        [JsonIgnore]
        public int DailyPlayCount
        {
            get { return at; }
            set { at = value; }
        }

        /// <summary>
        /// 총 아레나 플레이 횟수
        /// </summary>
        [JsonIgnore]
        public int TotalPlayCount
        {
            get { return att; }
            set { att = value; }
        }

        /// <summary>
        /// 아레나 금일 추가 플레이 가능 횟수
        /// </summary>
        [JsonIgnore]
        public int DailyRechargeCount
        {
            get { return rt; }
            set { rt = value; }
        }

        /// <summary>
        /// 세팅된 방어덱 인덱스(-1 일 경우 리스트에 나타나지 않음)
        /// </summary>
        [JsonIgnore]
        public int DefenceDeckId
        {
            get { return dg; }
            set { dg = value; }
        }
    }
}
