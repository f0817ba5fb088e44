/*
 * Reply to Account_Leave with only the base fields, preset to Success.
 */
using System;

namespace NetCommon
{
    [Serializable]
    public class S2C_Account_Leave : HTTP_S2C_PacketBase
    {
        public S2C_Account_Leave() : base(PacketType.Account_Leave)
        {

            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
