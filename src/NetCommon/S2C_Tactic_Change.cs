/*
 * Reply for PacketType.Tactic_Change naming an equipped tactic slot, an inventory tactic ID and an
 * equipped tactic ID under fields h1 to h3. ErrorCodeEnum starts as Success.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
	[Serializable]
	public class S2C_Tactic_Change : HTTP_S2C_PacketBase
	{
		public int h1;
		[JsonIgnore] public int EquipTacticSlot { get { return h1; } set { h1 = value; } }
		public int h2;
		[JsonIgnore] public int InvenTacticID { get { return h2; } set { h2 = value; } }
		public int h3;
		[JsonIgnore] public int EquipTacticId { get { return h3; } set { h3 = value; } }


		//result
		public S2C_Tactic_Change() : base(PacketType.Tactic_Change)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
