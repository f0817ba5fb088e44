/*
 * Game-server request reporting a tutorial step number. The number travels under JSON key c, and
 * Step is a JsonIgnore wrapper that reads and writes that field directly with no range check.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]                      //서버타입
    public class C2S_TutorialStep : HTTP_C2S_GamePacket
    {
        public int c;
        public C2S_TutorialStep()
            : base(PacketType.TutorialStep)
        {
            
        }
        
        [JsonIgnore]
        public override Type GetS2CType
        {
            get { return typeof(S2C_TutorialStep); }
        }
        
        [JsonIgnore]
        public int Step
        {
            get { return c; }
            set { c = value; }
        }
    }
}
