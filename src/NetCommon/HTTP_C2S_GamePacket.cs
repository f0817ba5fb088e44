/*
 * Base for game-server requests: it adds the long ig, exposed as InstanceID, to the JSON of each
 * derived request.
 */
namespace NetCommon
{
    using Newtonsoft.Json;
    using System;

    [Serializable]
    public abstract class HTTP_C2S_GamePacket : HTTP_C2S_PacketBase
    {
        public long ig; // 최초 로그인에 일치해야 하는 섞어서 주는 시리얼

        public HTTP_C2S_GamePacket(PacketType type) : base(type)
        {
        }

        [JsonIgnore]
        public long InstanceID
        {
            get { return ig; }
            set { ig = value; }
        }
    }
}
