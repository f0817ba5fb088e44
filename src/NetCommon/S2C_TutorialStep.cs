/*
 * Reply for PacketType.TutorialStep with no fields of its own, preset to Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_TutorialStep : HTTP_S2C_PacketBase
	{
		//result
		public S2C_TutorialStep() : base(PacketType.TutorialStep)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
