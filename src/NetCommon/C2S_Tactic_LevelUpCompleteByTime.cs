/*
 * Sends a tactic id under JSON key d with packet type Tactic_LevelUpCompleteByTime. The JsonIgnore
 * TacticID wrapper keeps the readable name out of the payload.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Tactic_LevelUpCompleteByTime : HTTP_C2S_GamePacket
    {
		public int        d;
		public C2S_Tactic_LevelUpCompleteByTime() : base(PacketType.Tactic_LevelUpCompleteByTime)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Tactic_LevelUpCompleteByTime); }}
		
		[JsonIgnore]
		public int TacticID
		{
		    get { return d; }
		    set { d = value; }
		}
    }
}
