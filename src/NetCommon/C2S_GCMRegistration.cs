/*
 * Sends a registration ID to the Auth server in field c, exposed to code as RegistrationID.
 */
using System;

namespace NetCommon
{
	[System.Serializable]
	[NetCommon.ServerType( ServerType.Auth )]
	public class C2S_GCMRegistration : HTTP_C2S_AuthPacket
	{
		/// <summary>
		/// Starts as an empty string, so a packet built without setting RegistrationID carries ""
		/// rather than null.
		/// </summary>
		public string c = string.Empty;

		public C2S_GCMRegistration() : base( PacketType.GCMRegistration ) {}

		[Newtonsoft.Json.JsonIgnore]
		public override System.Type GetS2CType
		{
			get
			{
				return typeof( S2C_GCMRegistration );
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		public string RegistrationID
		{
			get
			{
				return c;
			}
			set
			{
				c = value;
			}
		}
	}
}
