/*
 * Reply to GCMRegistration with only the base fields, preset to Success.
 */
using System;

namespace NetCommon
{
    [Serializable]
    public class S2C_GCMRegistration : HTTP_S2C_PacketBase
    {
        public S2C_GCMRegistration() : base(PacketType.GCMRegistration)
        {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
