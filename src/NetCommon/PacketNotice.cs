/*
 * Defines the session-connect response packet and the notice entries it carries. Each property
 * marked JsonIgnore forwards to a public field with a short name. Json.NET therefore skips the
 * property and serializes the field, so those short names become the JSON keys, and renaming a
 * field changes the wire format.
 */
using System;
using Newtonsoft.Json;

namespace NetCommon
{
    [Serializable]
	public struct NoticeInfo
	{
	    /// <summary>
	    /// Stored in field d. Json.NET writes enum values as their underlying numbers by default,
	    /// so reordering these members changes the meaning of existing data.
	    /// </summary>
	    public enum NoticeType
	    {
	        Normal,
            Event,
            Emergency,
            ServerClose,
	    }

        [JsonIgnore]
	    public NoticeType NotiType { get { return d; } set { d = value; } }
        public NoticeType d;

        [JsonIgnore]
        public string Title { get { return t; } set { t = value; } }
        public string t;

        [JsonIgnore]
        public string Text { get { return e; } set { e = value; } }
        public string e;

        [JsonIgnore]
        public Int64 StartDateTimeSec { get { return s; } set { s = value; } }
        public Int64 s;

        [JsonIgnore]
        public Int64 EndDateTimeSec { get { return r; } set { r = value; } }
        public Int64 r;
	}

    
    /// <summary>
    /// 세션 연결 요청
    /// </summary>
    [Serializable]
    [UseHttps]
    public class S2C_ConnectSession : HTTP_S2C_PacketBase
    {
        [JsonIgnore]
        public string BaseURL_Auth { get { return b; } set { b = value; } }
        [JsonIgnore]
        public string AES_KEY { get { return s; } set { s = value; } }
        [JsonIgnore]
        public System.Collections.Generic.List<NoticeInfo> NoticeInfoList { get { return n; } set { n = value; } }
        
        public string b = string.Empty;
        public string s = string.Empty;
        public System.Collections.Generic.List<NoticeInfo> n = new System.Collections.Generic.List<NoticeInfo>();

        /// <summary>
        /// The packet starts with ErrorCodeEnum set to FAILED and reports failure until code sets
        /// another value.
        /// </summary>
        public S2C_ConnectSession()
            : base(PacketType.ConnectSession)
        {
            ErrorCodeEnum = NetCommon.ErrorCode.FAILED;
        }
    }
}
