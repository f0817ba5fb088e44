/*
 * Request for completing a daily quest by ID. Its body matches the regular quest request, and only
 * the packet kind and S2C_Quest_Complete_Daily differ.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 일일퀘스트 완료 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Quest_Complete_Daily : HTTP_C2S_GamePacket
    {
        public C2S_Quest_Complete_Daily() : base(PacketType.Quest_Complete_Daily)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Quest_Complete_Daily); } }

        /// <summary>
        /// 가져올 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The daily quest ID, aliased by Id; it defaults to 0.
        /// </summary>
        public int d; // Id
        #endregion
    }
    #endregion
}
