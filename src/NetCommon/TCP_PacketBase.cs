/*
 * Binary transport base: subclasses write and read their own bytes, using SerializeBase and
 * DeserializeBase for the leading packet type.
 */
namespace NetCommon
{    
    using System;
    using System.IO;		

    [Serializable]
    public abstract class TCP_PacketBase : PacketBase
    {
        public abstract byte[] Serialize();
        public abstract T Deserialize<T>(byte[] bytes) where T : PacketBase;

        public TCP_PacketBase(PacketType type) : base(type)
        {
        }

        public override SenderType GetPacketSendType()
        {
            return SenderType.TCP;
        }

        protected void SerializeBase(BinaryWriter bw)
        {
            // Written as a four-byte int that DeserializeBase reads back with ReadInt32, so both
            // must run at the same point in each stream. The version array is not written.
            bw.Write((int)packetType);
        }

        protected void DeserializeBase(BinaryReader br)
        {
            packetType = (PacketType)br.ReadInt32();
        }
    }
}
