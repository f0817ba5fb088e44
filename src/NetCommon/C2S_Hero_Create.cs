/*
 * Request for creating a hero from an item ID, with S2C_Hero_Create as the response class.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 영웅 창조요청
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Hero_Create : HTTP_C2S_GamePacket
    {
        public C2S_Hero_Create() : base(PacketType.Hero_Create)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Hero_Create); } }

        /// <summary>
        /// 이 ID의 영웅을 창조함
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ItemID { get { return d; } set { d = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The serialized item ID behind the ItemID property; it defaults to 0 when left
        /// unassigned.
        /// </summary>
        public int d; // ItemID
        #endregion
    }
    #endregion
}
