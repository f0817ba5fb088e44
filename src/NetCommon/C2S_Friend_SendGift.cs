/*
 * Request for sending a gift to one friend, identified only by UID, with S2C_Friend_SendGift as
 * its response type.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 선물보내기
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Friend_SendGift : HTTP_C2S_GamePacket
    {
        public C2S_Friend_SendGift() : base(PacketType.Friend_SendGift)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Friend_SendGift); } }

        /// <summary>
        /// 친구 UID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long FriendUID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The 64-bit friend UID, which the FriendUID property reads and writes directly; an unset
        /// request carries 0 here.
        /// </summary>
        public long d; // FriendUID
        #endregion
    }

    #endregion
}
