/*
 * Sends a log text tagged with a UUID to the Log server. Unlike the Auth and Game requests here,
 * it derives directly from HTTP_C2S_PacketBase and uses PacketType.Log.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Log )]
	public class C2S_CriticalLog : HTTP_C2S_PacketBase
	{
		/// <summary>
		/// Fields a and b are the JSON keys; UUID and LogText alias them.
		/// </summary>
		public string a;
		public string b;

		public C2S_CriticalLog() : base( PacketType.Log ) {}

		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_CriticalLog );
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public string UUID
		{
			get
			{
				return a;
			}
			set
			{
				a = value;
			}
		}
		
		[Newtonsoft.Json.JsonIgnore]
		public string LogText
		{
			get
			{
				return b;
			}
			set
			{
				b = value;
			}
		}
	}
}
