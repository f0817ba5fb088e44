/*
 * Arena ranking reply: a list of ArenaRankInfo rows, each holding rank, summoner type, battle
 * power and nickname under keys de, s, w and n.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    //! 아레나 랭킹 정보
    [System.Serializable]
    public class ArenaRankInfo
    {
        /// <summary>
        /// Key de holds the rank here, while in ArenaHistoryInfo the same key holds a long serial,
        /// so the key name means different things in the two classes.
        /// </summary>
        public int de;

        public int s;

        public int w;

        /// <summary>
        /// n has no initializer, so a row whose JSON lacks n gives a null NickName.
        /// </summary>
        public string n;
        public ArenaRankInfo() 
        {

        }
        /// <summary>
        /// 랭크
        /// </summary>
        [JsonIgnore]
        public int Rank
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
        /// 상대방의 전투력
        /// </summary>
        [JsonIgnore]
        public int BattlePower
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
    }

    //! 아레나 랭킹 정보 리턴
    [Serializable]
    public class S2C_Arena_RankingList : HTTP_S2C_PacketBase
    {
        /// <summary>
        /// Starts empty, so a reply with no i key still gives a non-null InfoList.
        /// </summary>
        public List<ArenaRankInfo> i = new List<ArenaRankInfo>();
        public S2C_Arena_RankingList() : base(PacketType.Arena_RankingList)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }

        // 질의한 대상의 정보들
		[JsonIgnore]
        public List<ArenaRankInfo> InfoList
        {
            get { return i; }
            set { i = value; }
        }
    }
}
