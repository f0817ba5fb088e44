/*
 * Request that carries one friend UID for adding to the main list, answered with
 * S2C_Friend_AddSummit.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 메인리스트 추가요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Friend_AddSummit : HTTP_C2S_GamePacket
    {
        public C2S_Friend_AddSummit() : base(PacketType.Friend_AddSummit)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Friend_AddSummit); } }

        /// <summary>
        /// 친구 UID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long FriendUID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// A long, matching the 64-bit friend UID; with nothing assigned, the request sends 0.
        /// </summary>
        public long d; // FriendUID
        #endregion
    }
    #endregion
}
