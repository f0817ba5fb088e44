/*
 * Abstract base for HTTP requests that identify a device by platform and a UUID string, sent under
 * keys pt and co. It derives from HTTP_C2S_PacketBase rather than HTTP_C2S_GamePacket, so it sends
 * no ig.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public abstract class HTTP_C2S_AuthPacket : HTTP_C2S_PacketBase
    {
        public PlatformType pt;

        public string co;

        [JsonIgnore]
        public PlatformType PlatformType
        {
            get { return pt; }
            set { pt = value; }
        }

        [JsonIgnore]
        public string PlatformTypeName
        {
            // Enum ToString gives the member name, or the number as text if pt holds an undefined
            // value.
            get { return this.PlatformType.ToString(); }
        }

        [JsonIgnore]
        public string UUID
        {
            get { return co; }
            set { co = value; }
        }
        public HTTP_C2S_AuthPacket(PacketType type) : base(type)
        {
        }
    }
}
