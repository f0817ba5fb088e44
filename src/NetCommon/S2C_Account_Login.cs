/*
 * Reply to Account_Login with only the base fields, preset to Success.
 */
using System;

namespace NetCommon
{
    [Serializable]
    public class S2C_Account_Login : HTTP_S2C_PacketBase
    {
        public S2C_Account_Login()
            : base(PacketType.Account_Login)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
