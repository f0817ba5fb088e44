/*
 * Reply for PacketType.Tactic_LevelUpCompleteByTime with the tactic ID, its level and the daily
 * level-up count. It uses the same wire names h, l and t3 as the ruby variant.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Tactic_LevelUpCompleteByTime : HTTP_S2C_PacketBase
	{
		public int h;
		[JsonIgnore] public int TacticID { get { return h; } set { h = value; } }
		public int l;
		[JsonIgnore] public int TacticLv { get { return l; } set { l = value; } }
		public int t3;
		[JsonIgnore] public int Daily_TacticLevelUp { get { return t3; } set { t3 = value; } }


		//result
		public S2C_Tactic_LevelUpCompleteByTime() : base(PacketType.Tactic_LevelUpCompleteByTime)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
