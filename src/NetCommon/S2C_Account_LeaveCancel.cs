/*
 * Reply to Account_LeaveCancel with only the base fields, preset to Success.
 */
using System;

namespace NetCommon
{
    [Serializable]
    public class S2C_Account_LeaveCancel : HTTP_S2C_PacketBase
    {
        public S2C_Account_LeaveCancel() : base(PacketType.Account_LeaveCancel)
        {

            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
