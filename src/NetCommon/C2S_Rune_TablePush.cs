/*
 * Game-server request carrying a hero id and a rune serial. Only the short fields h and s go into
 * the JSON, because the readable HeroID and RuneSN wrappers are JsonIgnore.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Rune_TablePush : HTTP_C2S_GamePacket
    {
		public int        h;
		public long       s;
		public C2S_Rune_TablePush() : base(PacketType.Rune_TablePush)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Rune_TablePush); }}
		
		[JsonIgnore]
		public int HeroID
		{
		    get { return h; }
		    set { h = value; }
		}
		
		[JsonIgnore]
		public long RuneSN
		{
		    get { return s; }
		    set { s = value; }
		}
    }
}
