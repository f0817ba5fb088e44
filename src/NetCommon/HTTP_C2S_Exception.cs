/*
 * Client-side error packet that accepts any packet type at construction and pairs with
 * HTTP_S2C_Exception through GetS2CType.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

	//! 패킷 송수신시 에러 패킷
    [Serializable]
    public class HTTP_C2S_Exception : HTTP_C2S_GamePacket
    {
        public HTTP_C2S_Exception(PacketType type)
			: base(type)
		{
        }

        [JsonIgnore]
        public override Type GetS2CType
        {
            get { return typeof(HTTP_S2C_Exception); }
        }
    }
}
