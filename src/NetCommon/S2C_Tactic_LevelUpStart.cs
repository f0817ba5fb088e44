/*
 * Reply for PacketType.Tactic_LevelUpStart giving the tactic ID, a completion time in seconds and
 * a remaining item count. ErrorCodeEnum is preset to Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Tactic_LevelUpStart : HTTP_S2C_PacketBase
	{
		public int h;
		[JsonIgnore] public int TacticID { get { return h; } set { h = value; } }
		public long lct;
		[JsonIgnore] public long LevelUpCompleteTimeSec { get { return lct; } set { lct = value; } }
		public int bc;
		[JsonIgnore] public int ItemRemainCount { get { return bc; } set { bc = value; } }


		//result
		public S2C_Tactic_LevelUpStart() : base(PacketType.Tactic_LevelUpStart)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
