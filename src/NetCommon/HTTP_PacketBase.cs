/*
 * Shared HTTP packet logic: turns a packet into an optionally encrypted, URL-escaped string and
 * back. It also reads the class attributes that pick the server, HTTPS and archive handling.
 * Serialize and Deserialize run the same steps in reverse order, so both ends need a matching AES
 * setup, or both pass null. The attribute lookups use reflection on the runtime type at every
 * call.
 */
namespace NetCommon
{
    using System;
    using Newtonsoft.Json;
    using System.Reflection;

    [Serializable]
    public abstract class HTTP_PacketBase : PacketBase
    {
        public HTTP_PacketBase(PacketType type) : base(type)
        {            
        }

         /// <summary>
         /// Every HTTP packet reports SenderType.UnityHTTP, whereas TCP_PacketBase reports
         /// SenderType.TCP.
         /// </summary>
         public override SenderType GetPacketSendType()
        {
            return SenderType.UnityHTTP;
        }

        public static string Serialize<T>(T target, AESRijndaelManaged Encryptor) where T : HTTP_PacketBase
        {
            // Object -> Json 암호화 - > URL 인코딩
            string script = Newtonsoft.Json.JsonConvert.SerializeObject(target);
            // A null Encryptor skips encryption, leaving plain JSON that is still URL-escaped
            // below.
            if (Encryptor != null)
            {
                script = Encryptor.AESEncrypt(script);
            }
            // Escaping runs last, after encryption, which is why Deserialize unescapes before
            // decrypting.
            script = UnityEngine.WWW.EscapeURL(script);
            return script;
        }

        public static HTTP_PacketBase Deserialize(Type targetType, string jsonString, AESRijndaelManaged Decryptor)
        {
            // 다르게 받은 스트링인 경우 수정함(@,&등)
            jsonString = UnityEngine.WWW.UnEscapeURL(jsonString);

            // 암호화 - > Object 복호화 - > Json
            if(Decryptor != null)
            {
                jsonString = Decryptor.AESDecrypt(jsonString);
            }
            // The as cast yields null instead of throwing when targetType is not an
            // HTTP_PacketBase type.
            HTTP_PacketBase newTarget = JsonConvert.DeserializeObject(jsonString, targetType) as HTTP_PacketBase;
            return newTarget;
        }

        public ServerType GetServerType()
        {
            // Inherited attributes are searched too. The first ServerTypeAttribute found is used,
            // and a class without one makes this throw.
            object[] attributes = this.GetType().GetCustomAttributes((typeof(ServerTypeAttribute)), true);
            if (attributes == null || attributes.Length == 0)
            {
                throw new Exception(string.Format("[HTTP_PacketBase] {0} GetURL , not found serverTypeAttribute", this.GetType()));
            }
            ServerTypeAttribute serverTypeAttribute = attributes[0] as ServerTypeAttribute;
            return serverTypeAttribute.serverType;
        }

        public bool IsHttps()
        {
            // Only the presence of UseHttps matters: C2S_ConnectSession returns true, and the
            // shown game requests, which lack the attribute, return false.
            object[] attributes = this.GetType().GetCustomAttributes((typeof(UseHttpsAttribute)), true);
            if (attributes == null || attributes.Length == 0)
            {
                return false;
            }
            return true;
        }

        public bool IsArchive()
        {
            // Same presence test for UseArchive. It is separate from the
            // PacketBase.SerializeArchive flag.
            object[] attributes = this.GetType().GetCustomAttributes((typeof(UseArchiveAttribute)), true);
            if (attributes == null || attributes.Length == 0)
            {
                return false;
            }
            return true;
        }
    }
}
