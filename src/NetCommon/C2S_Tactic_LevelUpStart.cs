/*
 * Game-server request carrying a tactic id under JSON key d. GetS2CType names
 * S2C_Tactic_LevelUpStart as the expected reply type.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Tactic_LevelUpStart : HTTP_C2S_GamePacket
    {
		public int        d;
		public C2S_Tactic_LevelUpStart() : base(PacketType.Tactic_LevelUpStart)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Tactic_LevelUpStart); }}
		
		[JsonIgnore]
		public int TacticID
		{
		    get { return d; }
		    set { d = value; }
		}
    }
}
