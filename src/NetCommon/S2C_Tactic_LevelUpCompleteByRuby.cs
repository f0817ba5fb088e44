/*
 * Reply for PacketType.Tactic_LevelUpCompleteByRuby with the tactic ID and level, the ruby balance
 * and a daily level-up count. It differs from the by-time reply only by the Ruby field.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Tactic_LevelUpCompleteByRuby : HTTP_S2C_PacketBase
	{
		public int h;
		[JsonIgnore] public int TacticID { get { return h; } set { h = value; } }
		public int l;
		[JsonIgnore] public int TacticLv { get { return l; } set { l = value; } }
		public int r;
		[JsonIgnore] public int Ruby { get { return r; } set { r = value; } }
		public int t3;
		[JsonIgnore] public int Daily_TacticLevelUp { get { return t3; } set { t3 = value; } }


		//result
		public S2C_Tactic_LevelUpCompleteByRuby() : base(PacketType.Tactic_LevelUpCompleteByRuby)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
