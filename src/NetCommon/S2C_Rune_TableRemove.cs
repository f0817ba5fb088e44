/*
 * Reply for PacketType.Rune_TableRemove naming the rune serial, slot and hero. ErrorCodeEnum
 * starts as Success, so a failure result must overwrite it.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Rune_TableRemove : HTTP_S2C_PacketBase
	{
		public long s;
		[JsonIgnore] public long RuneSN { get { return s; } set { s = value; } }

		public int i;
		[JsonIgnore] public int SlotId { get { return i; } set { i = value; } }

		public int hi;
		[JsonIgnore] public int HeroID { get { return hi; } set { hi = value; } }


		//result
		public S2C_Rune_TableRemove() : base(PacketType.Rune_TableRemove)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
