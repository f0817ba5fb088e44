/*
 * Reply for PacketType.Rune_TablePush carrying a rune serial, the hero ID and a removed rune
 * serial. The constructor presets ErrorCodeEnum to Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Rune_TablePush : HTTP_S2C_PacketBase
	{
		public long s;
		[JsonIgnore] public long RuneSN { get { return s; } set { s = value; } }
		public int hi;
		[JsonIgnore] public int HeroID { get { return hi; } set { hi = value; } }
		public long s2;
		[JsonIgnore] public long RemoveRuneSN { get { return s2; } set { s2 = value; } }


		//result
		public S2C_Rune_TablePush() : base(PacketType.Rune_TablePush)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
