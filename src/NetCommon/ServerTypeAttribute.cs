using System;

namespace NetCommon
{
	/// <summary>
	/// 패킷이 가는 서버. HTTP_PacketBase.GetServerType reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class ServerTypeAttribute : Attribute
	{
		public ServerType serverType;

		public ServerTypeAttribute(ServerType serverType)
		{
			this.serverType = serverType;
		}
	}
}
