/*
 * Base for HTTP requests: each concrete request must name, through GetS2CType, the response type
 * it expects back.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public abstract class HTTP_C2S_PacketBase : HTTP_PacketBase
    {
        [JsonIgnore]
        public abstract System.Type GetS2CType { get; }

        public HTTP_C2S_PacketBase(PacketType type) : base(type)
        {
        }		
    }    
}
