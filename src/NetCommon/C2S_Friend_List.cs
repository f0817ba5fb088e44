/*
 * Request for the friend list, which carries a single friend UID field and expects S2C_Friend_List
 * back.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 친구 리스트
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Friend_List : HTTP_C2S_GamePacket
    {
        public C2S_Friend_List() : base(PacketType.Friend_List)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Friend_List); } }

        /// <summary>
        /// 친구 UID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long FriendUID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// Sent as 0 when FriendUID is left unset, since that property only wraps this field.
        /// </summary>
        public long d; // FriendUID
        #endregion
    }
    #endregion
}
