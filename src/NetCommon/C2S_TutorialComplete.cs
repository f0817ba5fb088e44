/*
 * Field-less game-server request: beyond the inherited ct, oo and ig fields, its TutorialComplete
 * packet type is the whole payload, and its reply type is S2C_TutorialComplete.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
    [Serializable]
    [ServerType(ServerType.Game)]                      //서버타입
    public class C2S_TutorialComplete : HTTP_C2S_GamePacket
    {
        public C2S_TutorialComplete()
            : base(PacketType.TutorialComplete)
        {
        }
        
        [JsonIgnore]
        public override Type GetS2CType
        {
            get { return typeof(S2C_TutorialComplete); }
        }
    }
}
