/*
 * Game-server request carrying one tactic id under JSON key d. It has the same layout as the
 * ByTime and LevelUpStart requests and differs only in packet and reply type.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Tactic_LevelUpCompleteByRuby : HTTP_C2S_GamePacket
    {
		public int        d;
		public C2S_Tactic_LevelUpCompleteByRuby() : base(PacketType.Tactic_LevelUpCompleteByRuby)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Tactic_LevelUpCompleteByRuby); }}
		
		[JsonIgnore]
		public int TacticID
		{
		    get { return d; }
		    set { d = value; }
		}
    }
}
