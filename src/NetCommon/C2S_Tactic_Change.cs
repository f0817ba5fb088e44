/*
 * Game-server request pairing an equip slot with an inventory tactic id. h1 and h2 are the JSON
 * keys, and EquipTacticSlot and InvenTacticID are JsonIgnore wrappers over them.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Tactic_Change : HTTP_C2S_GamePacket
    {
		public int        h1;
		public int        h2;
		public C2S_Tactic_Change() : base(PacketType.Tactic_Change)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Tactic_Change); }}
		
		[JsonIgnore]
		public int EquipTacticSlot
		{
		    get { return h1; }
		    set { h1 = value; }
		}
		
		[JsonIgnore]
		public int InvenTacticID
		{
		    get { return h2; }
		    set { h2 = value; }
		}
    }
}
