/*
 * Request for reading one regular mail by serial number, with S2C_Mail_Read as its response.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 메일 읽기
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Mail_Read : HTTP_C2S_GamePacket
    {
        public C2S_Mail_Read() : base(PacketType.Mail_Read)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Mail_Read); } }

        /// <summary>
        /// 일반우편 시리얼넘버
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The mail serial as sent. Here the field is d, not s as in the accept-gift request, so
        /// the JSON keys for the two requests differ.
        /// </summary>
        public long d; // SN
        #endregion
    }
    #endregion
}
