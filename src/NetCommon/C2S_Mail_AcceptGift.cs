/*
 * Request for accepting the gift attached to one regular mail, identified by its serial number,
 * and answered with S2C_Mail_AcceptGift.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 메일 받기
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Mail_AcceptGift : HTTP_C2S_GamePacket
    {
        public C2S_Mail_AcceptGift() : base(PacketType.Mail_AcceptGift)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Mail_AcceptGift); } }

        /// <summary>
        /// 일반우편 시리얼넘버
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return s; } set { s = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The mail serial, a long. This packet keys it as s, and SN is an ignored alias.
        /// </summary>
        public long s; // SN
        #endregion
    }
    #endregion
}
