/*
 * Root of every packet: holds the packet type under JSON key ct and a three-part version under key
 * oo. Each transport subclass says which sender it uses through GetPacketSendType. The readable
 * properties are JsonIgnore, so only the short fields reach the JSON.
 */
using System;
using Newtonsoft.Json;
using System.Reflection;
using System.Text;

namespace NetCommon
{
    [Serializable]
    public abstract class PacketBase
    {
        public PacketType ct;

        [JsonIgnore]
        public virtual bool SerializeArchive
        {
            get { return false; }
        }

        [JsonIgnore]
        public PacketType packetType
        {
            get { return ct; }
            set { ct = value; }
        }

        /// <summary>
        /// Created with three slots. MajorVersion, MinorVersion and BuildVersion index 0, 1 and 2,
        /// so assigning Version an array shorter than three makes those accessors throw.
        /// </summary>
        public int[] oo = new int[3];
        [JsonIgnore]
        public int[] Version
        {
            get { return oo; }
            set { oo = value; }
        }

        [JsonIgnore]
        public int MajorVersion
        {
            get { return oo[0]; }
            set { oo[0] = value; }
        }

        [JsonIgnore]
        public int MinorVersion
        {
            get { return oo[1]; }
            set { oo[1] = value; }
        }

        [JsonIgnore]
        public int BuildVersion
        {
            get { return oo[2]; }
            set { oo[2] = value; }
        }


        /// <summary>
        /// 맴버변수 확인용
        /// </summary>
        public virtual string ToString()
        {
            StringBuilder retStr = new StringBuilder();
            // Only public instance properties are printed, so the readable wrapper names appear
            // instead of the short field names. On an S2C packet this includes ErrorCodeEnum,
            // whose getter fails when er is undefined.
            MemberInfo[] members = GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public); 
            foreach (MemberInfo member in members)
            {
                if (member.MemberType != MemberTypes.Property)
                    continue;

                PropertyInfo propInfo = member as PropertyInfo;
                object value = propInfo.GetValue(this, null);
                if(value != null) 
                    retStr.Append(string.Format("[{0}:{1}] ",propInfo.Name, propInfo.GetValue(this, null).ToString()));
                else
                    retStr.Append(string.Format("[{0}:{1}] ", propInfo.Name, "null"));
            }
                
            return retStr.ToString();
        }
        
        public PacketBase(PacketType packetType)
        {
            this.packetType = packetType;
        }

        public abstract SenderType GetPacketSendType();
    }
}
