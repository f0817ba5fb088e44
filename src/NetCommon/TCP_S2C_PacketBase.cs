/*
 * Abstract base for server-to-client TCP packets. It only forwards the packet type to
 * TCP_PacketBase.
 */
namespace NetCommon
{
    using System;

    [Serializable]
    public abstract class TCP_S2C_PacketBase : TCP_PacketBase
    {
        public TCP_S2C_PacketBase(PacketType type) : base(type)
        {
        }

        public static TCP_S2C_PacketBase GetObjectByPacketType(PacketType t)
        {
            return null;
        }
    }
}
