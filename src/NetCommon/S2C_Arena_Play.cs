/*
 * Reply to Arena_Play: a deck id, today's and total play counts, the opponent's serial, a revenge
 * flag and a list of HeroInfo entries. Each travels under a short JSON key and has a JsonIgnore
 * readable property.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    [Serializable]
    public class S2C_Arena_Play : HTTP_S2C_PacketBase
    {
        public int d;

        /// <summary>
        /// t4 is today's count (DailyPlayCount) and t3 the total (TotalPlayCount).
        /// </summary>
        public int t4;

        public int t3;

        public long sd;

        public bool isr;

        /// <summary>
        /// Starts empty, so InfoList is non-null when the JSON lacks an i key. An explicit null in
        /// the JSON still replaces it.
        /// </summary>
        public List<HeroInfo> i = new List<HeroInfo>();

        public S2C_Arena_Play() : base(PacketType.Arena_Play)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }

        /// <summary>
        /// 질의한 대상의 정보들
        /// </summary>
        [JsonIgnore]
        public List<HeroInfo> InfoList
        {
            get { return i; }
            set { i = value; }
        }

        /// <summary>
        /// 설정된 덱id
        /// </summary>
        [JsonIgnore]
        public int DeckID
        {
            get { return d; }
            set { d = value; }
        }


        /// <summary>
        /// 오늘 아레나 플레이 횟수
        /// </summary>
        [JsonIgnore]
        public int DailyPlayCount
        {
            get { return t4; }
            set { t4 = value; }
        }

        /// <summary>
        /// 총 아레나 플레이 횟수
        /// </summary>
        [JsonIgnore]
        public int TotalPlayCount
        {
            get { return t3; }
            set { t3 = value; }
        }

        /// <summary>
        /// 상대방의 고유 번호
        /// </summary>
        [JsonIgnore]
        public long OpponentSN
        {
            get { return sd; }
            set { sd = value; }
        }

        /// <summary>
        /// PVP가 복수전인지의 여부
        /// </summary>
        [JsonIgnore]
        public bool IsRevengeAreanPlay
        {
            get { return isr; }
            set { isr = value; }
        }
    }
}
