/*
 * Abstract base for client-to-server TCP packets. It only forwards the packet type to
 * TCP_PacketBase.
 */
namespace NetCommon
{
    using System;

    [Serializable]
    public abstract class TCP_C2S_PacketBase : TCP_PacketBase
    {
        public TCP_C2S_PacketBase(PacketType type) : base(type)
        {

        }

        public static TCP_C2S_PacketBase GetObjectByPacketType(PacketType t)
        {
            return null;
        }
    }
}
