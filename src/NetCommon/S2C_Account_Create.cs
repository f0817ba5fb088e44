/*
 * Reply to Account_Create that carries only the base fields, starting with ErrorCodeEnum set to
 * Success.
 */
using System;

namespace NetCommon
{
    /// <summary>
    /// Server에서 유저를 생성함
    /// </summary>
    [Serializable]
    public class S2C_Account_Create : HTTP_S2C_PacketBase
    {
        public S2C_Account_Create() : base(PacketType.Account_Create)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
