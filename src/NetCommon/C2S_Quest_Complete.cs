/*
 * Request for completing a quest by ID, with S2C_Quest_Complete as the response type.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 퀘스트 완료 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Quest_Complete : HTTP_C2S_GamePacket
    {
        public C2S_Quest_Complete() : base(PacketType.Quest_Complete)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Quest_Complete); } }

        /// <summary>
        /// 가져올 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The quest ID carried in the body. The Id property forwards here, and 0 is sent when it
        /// is unset.
        /// </summary>
        public int d; // Id
        #endregion
    }
    #endregion
}
