/*
 * Error reply that a server builds from the request's packet type and an ErrorCode, with an
 * optional detail text under JSON key r.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Server to Client 에러 응답 
    /// </summary>
    [Serializable]
    public class HTTP_S2C_Exception : HTTP_S2C_PacketBase
    {
        public HTTP_S2C_Exception(PacketType packet, ErrorCode errorCode) : base(packet)
        {
            // Stored through ErrorCodeEnum, so er ends up holding the enum's integer value.
            this.ErrorCodeEnum = errorCode;
        }

        public string r = string.Empty;

        // 디버깅용 에러 내용
        [JsonIgnore]
        public string Detail
        {
            get { return r; }
            set { r = value; }
        }
    }
}
