/*
 * Reply for PacketType.Tactic_Create carrying a TacticInfo and an ItemInfo, both null until
 * assigned.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Tactic_Create : HTTP_S2C_PacketBase
	{
		public TacticInfo g;
		[JsonIgnore] public TacticInfo Tactic { get { return g; } set { g = value; } }
		/// <summary>
		/// Sent as c, with no named property.
		/// </summary>
		public int c;
		public ItemInfo i;
		[JsonIgnore] public ItemInfo Item { get { return i; } set { i = value; } }


		//result
		public S2C_Tactic_Create() : base(PacketType.Tactic_Create)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
