/*
 * Base for server replies: each carries an integer error code under JSON key er, readable raw
 * through ErrorCode or checked through ErrorCodeEnum.
 */
namespace NetCommon
{
    using System;
    using System.Reflection;
    using Newtonsoft.Json;

    [Serializable]
    public class HTTP_S2C_PacketBase : HTTP_PacketBase
    {
        /// <summary>
        /// The shown replies set this to Success in their constructors. Json.NET then overwrites it
        /// when the JSON has an er key.
        /// </summary>
        public int er = 0;

        public HTTP_S2C_PacketBase(PacketType type) : base(type)
        {
        }

        [JsonIgnore]
        public int ErrorCode
        {
            get { return er; }
            set { er = value; }
        }

        /// <summary>
        /// Derived classes must write NetCommon.ErrorCode, because inside this hierarchy the plain
        /// name ErrorCode binds to the int property above.
        /// </summary>
        [JsonIgnore]
        public ErrorCode ErrorCodeEnum
        {
            // Throws InvalidCastException through GetErrorEnum when er is not a defined ErrorCode
            // value; read ErrorCode for the raw number instead.
            get { return GetErrorEnum(er); }
            set { er = (int)value; }
        }

        public static ErrorCode GetErrorEnum(int errorCode)
        {
            if (Enum.IsDefined(typeof(ErrorCode), errorCode))
            {
                return (ErrorCode)errorCode;
            }
            else
            {
                throw new InvalidCastException(string.Format("[NetCommonErrorMsg] Undefined error code : {0}\n", errorCode));
            }
        }

        //! 에러발생시 호출한곳의 파일이름과 라인넘버. 프로파일링 용
        [JsonIgnore]
        public string fileName { get; private set; }
        [JsonIgnore]
        public int lineNo { get; private set; }

        /// <summary>
        /// fileName and lineNo are JsonIgnore, so values stored here stay local and never travel in
        /// the reply.
        /// </summary>
        protected void SetCallerInfo(string fName, int lNo)
        {
            fileName = fName;
            lineNo = lNo;
        }
    }
}
