/*
 * Parameterless request for checking the mail list, which sends no fields of its own and expects
 * S2C_Mail_List.
 */
using UnityEngine;
using NetCommon;
using System;

namespace NetCommon
{
    #region 메일리스트 체크
    [Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Mail_List : HTTP_C2S_GamePacket
    {
        public C2S_Mail_List() : base(PacketType.Mail_List)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        [Newtonsoft.Json.JsonIgnore]
        public override Type GetS2CType { get { return typeof(S2C_Mail_List); } }
        #endregion
    }
    #endregion
}
