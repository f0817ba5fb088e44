using System;

namespace NetCommon
{
	/// <summary>
	/// HTTPS로 보내는 패킷. Only its presence counts (HTTP_PacketBase.IsHttps).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class UseHttpsAttribute : Attribute
	{
	}
}
