/*
 * Carries no data of its own; the constructor only tags the packet as PacketType.Log.
 */
using System;

namespace NetCommon
{
    /// <summary>
    /// 크리티컬 로그
    /// </summary>
    [Serializable]
	public class S2C_CriticalLog : HTTP_S2C_PacketBase
    {
        public S2C_CriticalLog()
            : base(PacketType.Log)
        {
        }
    }
}
