/*
 * Request for removing one friend by UID, whose body holds only that number; the reply is read as
 * S2C_Friend_Remove.
 */
using UnityEngine;
using System;
using NetCommon;

namespace NetCommon
{
    #region 친구 삭제
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Friend_Remove : HTTP_C2S_GamePacket
    {
        public C2S_Friend_Remove() : base(PacketType.Friend_Remove)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Friend_Remove); } }

        /// <summary>
        /// 친구 UID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long FriendUID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The UID that is actually serialized. FriendUID is an ignored alias, so setting either
        /// one changes the same value.
        /// </summary>
        public long d; // FriendUID
        #endregion
    }
    #endregion
}
