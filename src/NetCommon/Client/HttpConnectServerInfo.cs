using System;
using UnityEngine;

namespace NetCommon.Client
{
	/// <summary>
	/// 서버 접속 정보. The Session entry is set in the NetManager prefab; NetManager adds the Auth
	/// and Game entries from the ConnectSession and ConnectGame replies.
	/// </summary>
	[Serializable]
	public class HttpConnectServerInfo
	{
		public ServerType serverType;
		// A URL without a scheme gets https:// or http:// as the packet asks (UseHttps).
		public string baseURL;
		public RuntimePlatform osType;
		public ServiceType serviceType;
		// FAKE: the local server (LocalGameLogicServer) answers instead of HTTP.
		public SenderType senderType;
	}
}
