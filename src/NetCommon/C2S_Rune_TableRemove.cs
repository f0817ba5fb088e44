/*
 * Game-server request naming a hero, a rune serial and a slot. Json.NET writes the public fields
 * d, s and i under those keys. HeroID, RuneSN and SlotId only read and write those fields and are
 * left out of the JSON.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Rune_TableRemove : HTTP_C2S_GamePacket
    {
		public int        d;
		public long       s;
		public int        i;
		public C2S_Rune_TableRemove() : base(PacketType.Rune_TableRemove)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Rune_TableRemove); }}
		
		[JsonIgnore]
		public int HeroID
		{
		    get { return d; }
		    set { d = value; }
		}
		
		[JsonIgnore]
		public long RuneSN
		{
		    get { return s; }
		    set { s = value; }
		}
		
		[JsonIgnore]
		public int SlotId
		{
		    get { return i; }
		    set { i = value; }
		}
    }
}
