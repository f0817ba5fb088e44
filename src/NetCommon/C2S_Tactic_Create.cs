/*
 * Game-server request that sends one item id under JSON key d. Code reads and writes it through
 * the JsonIgnore ItemId property.
 */
using System;
using Newtonsoft.Json;
namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]						//서버타입
    public class C2S_Tactic_Create : HTTP_C2S_GamePacket
    {
		public int        d;
		public C2S_Tactic_Create() : base(PacketType.Tactic_Create)
		{
        }
		
		[JsonIgnore]
		public override Type GetS2CType{get	{ return typeof(S2C_Tactic_Create); }}
		
		[JsonIgnore]
		public int ItemId
		{
		    get { return d; }
		    set { d = value; }
		}
    }
}
