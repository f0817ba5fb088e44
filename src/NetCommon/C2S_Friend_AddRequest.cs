/*
 * Request for sending a friend request by nickname, with S2C_Friend_AddRequest as the expected
 * response.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 친구 추가 요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Friend_AddRequest : HTTP_C2S_GamePacket
    {
        public C2S_Friend_AddRequest() : base(PacketType.Friend_AddRequest)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Friend_AddRequest); } }

        /// <summary>
        /// 친구 닉네임
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string NickName { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// A reference-type field, so if NickName is never set it stays null, which Newtonsoft.Json
        /// writes as null by default.
        /// </summary>
        public string d; // NickName
        #endregion
    }
    #endregion
}
