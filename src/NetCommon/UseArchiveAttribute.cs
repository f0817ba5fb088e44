using System;

namespace NetCommon
{
	/// <summary>
	/// 압축해서 보내는 패킷. Only its presence counts (HTTP_PacketBase.IsArchive).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class UseArchiveAttribute : Attribute
	{
	}
}
