using System;

namespace NetCommon
{
    /// <summary>
    /// Server에서 유저 정보를 리턴함(아마도 이력서)
    /// </summary>
    [Serializable]
    public class S2C_Account_Info : HTTP_S2C_PacketBase
    {
        /// <summary>
        /// Starts as Success until a received er replaces it.
        /// </summary>
        public S2C_Account_Info() : base(PacketType.Account_Info)
        {

            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
        }
    }
}
