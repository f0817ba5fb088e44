using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Utility;

namespace NetCommon.Client
{
	/// <summary>
	/// 모든 요청을 보내고 응답을 돌려준다. Loaded from the prefab Manager/NetManager, which holds the
	/// Session entry of the server list.
	/// 
	/// One request at a time: a send is queued and starts when the one before it has been answered.
	/// Replies are delivered from NetManager's next Update, never inside the send call. The FAKE
	/// (local server) reply too: it is computed when the request starts but handed out by Update,
	/// as an HTTP reply would be, so a caller that registers its callback after sending still gets
	/// it, and a handler that sends the next request from inside a reply is not re-entered while
	/// the other handlers of that reply are still running.
	/// 
	/// Reply order: NetDataContainer.SetData, then _Delegate_OnReceive, then NetReceiveCallback.
	/// </summary>
	public class NetManager : Singleton<NetManager>
	{
		// 서버 목록 (프리팹에서 Session 서버를 설정)
		[SerializeField]
		public List<HttpConnectServerInfo> _ServerInfoList = new List<HttpConnectServerInfo>();

		// 서버별 암호화 키. Session is built in; Auth comes from ConnectSession, Game from ConnectGame.
		public static AESRijndaelManaged AESSession = new AESRijndaelManaged();
		public static AESRijndaelManaged AESAuth;
		public static AESRijndaelManaged AESGame;

		public static Action<PacketBase> _Delegate_OnSend;
		public static Action<PacketBase> _Delegate_OnReceive;
		// 통신 실패: 보낸 패킷, 재시도
		public static Action<PacketBase, Action> _Delegate_OnReceiveError;

		static HttpClient _HttpClient = new HttpClient();

		class SendInfo
		{
			public HTTP_C2S_PacketBase packet;
			public ServerType serverType;
		}

		Queue<SendInfo> _SendQueue = new Queue<SendInfo>();
		SendInfoState _SendState = SendInfoState.Idle;
		SendInfo _Sending;
		// FAKE 응답 또는 HTTP 응답
		PacketBase _FakeReply;
		Task<string> _HttpRequest;

		// ConnectGame에서 받은 인스턴스 아이디 (ig)
		long _InstanceID;

		#region Server Info
		public HttpConnectServerInfo GetServerInfo(ServerType serverType)
		{
			return _ServerInfoList.Find(info => info.serverType == serverType);
		}

		// 같은 서버가 있으면 교체
		public void AddServerInfo(HttpConnectServerInfo serverInfo)
		{
			int index = _ServerInfoList.FindIndex(info => info.serverType == serverInfo.serverType);
			if (index < 0)
			{
				_ServerInfoList.Add(serverInfo);
			}
			else
			{
				_ServerInfoList[index] = serverInfo;
			}
		}
		#endregion

		#region Send
		public void SendToSession(HTTP_C2S_PacketBase packet)
		{
			Send(packet, ServerType.Session);
		}

		public void SendToAuth(HTTP_C2S_AuthPacket packet)
		{
			Send(packet, ServerType.Auth);
		}

		public void SendToGame(HTTP_C2S_GamePacket packet)
		{
			Send(packet, ServerType.Game);
		}

		void Send(HTTP_C2S_PacketBase packet, ServerType serverType)
		{
			_SendQueue.Enqueue(new SendInfo { packet = packet, serverType = serverType });
			if (_SendState == SendInfoState.Idle)
			{
				SendNext();
			}
		}

		void SendNext()
		{
			if (_SendQueue.Count == 0)
			{
				return;
			}

			_Sending = _SendQueue.Dequeue();
			_SendState = SendInfoState.Send;
			HTTP_C2S_PacketBase packet = _Sending.packet;
			FillPacket(packet);

			if (GameApplication.LogNetwork)
			{
				Debug.Log(string.Format("[NetManager] Send {0} to {1} \n", packet.packetType, _Sending.serverType));
			}

			if (_Delegate_OnSend != null)
			{
				_Delegate_OnSend(packet);
			}

			if (IsFake(_Sending.serverType))
			{
				_FakeReply = LocalGameLogicServer.Process(packet);
			}
			else
			{
				_HttpRequest = Post(GetURL(packet, _Sending.serverType), HTTP_PacketBase.Serialize(packet, GetKey(_Sending.serverType)));
			}
		}

		// 호출한 곳에서 채우지 않는 값: 버전, 플랫폼과 기기 UUID (Auth), 인스턴스 아이디 (Game)
		void FillPacket(HTTP_C2S_PacketBase packet)
		{
			int minor = GameApplication.IsExist() ? GameApplication.Instance._MinverVersion : 0;
			packet.Version = new int[] { 1, minor, LocalSave.UserInfoData.BuildVersion };

			HTTP_C2S_AuthPacket authPacket = packet as HTTP_C2S_AuthPacket;
			if (authPacket != null)
			{
				authPacket.PlatformType = PlatformType.DeviceUID;
				authPacket.UUID = GetDeviceUUID();
			}

			HTTP_C2S_GamePacket gamePacket = packet as HTTP_C2S_GamePacket;
			if (gamePacket != null)
			{
				gamePacket.InstanceID = _InstanceID;
			}
		}

		// 기기 UUID: 처음 한 번 만들어서 PlayerPrefs에 저장 (로컬 디비는 이 값으로 계정을 찾는다)
		static string GetDeviceUUID()
		{
			string uuid = PlayerPrefs.GetString("DeviceUUID");
			if (string.IsNullOrEmpty(uuid))
			{
				uuid = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString("DeviceUUID", uuid);
				PlayerPrefs.Save();
			}
			return uuid;
		}

		// 서버 정보가 없으면 Session 서버의 방식을 따른다
		bool IsFake(ServerType serverType)
		{
			HttpConnectServerInfo info = GetServerInfo(serverType) ?? GetServerInfo(ServerType.Session);
			return info != null && info.senderType == SenderType.FAKE;
		}

		static AESRijndaelManaged GetKey(ServerType serverType)
		{
			switch (serverType)
			{
			case ServerType.Session:
				return AESSession;
			case ServerType.Auth:
				return AESAuth;
			case ServerType.Game:
				return AESGame;
			default:
				return null;
			}
		}

		string GetURL(HTTP_C2S_PacketBase packet, ServerType serverType)
		{
			HttpConnectServerInfo info = GetServerInfo(serverType);
			string url = info != null ? info.baseURL : null;
			if (string.IsNullOrEmpty(url) || url.Contains("://"))
			{
				return url;
			}
			return (packet.IsHttps() ? "https://" : "http://") + url;
		}

		// 본문은 HTTP_PacketBase.Serialize 결과 그대로, 응답 본문도 같은 형식
		static async Task<string> Post(string url, string body)
		{
			using (HttpResponseMessage response = await _HttpClient.PostAsync(url, new StringContent(body, Encoding.UTF8, "text/plain")))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}
		#endregion

		#region Receive
		void Update()
		{
			if (_SendState != SendInfoState.Send)
			{
				return;
			}
			if (_HttpRequest != null && !_HttpRequest.IsCompleted)
			{
				return;
			}

			SendInfo sending = _Sending;
			PacketBase reply = _FakeReply;
			Exception error = null;
			if (_HttpRequest != null)
			{
				try
				{
					reply = HTTP_PacketBase.Deserialize(sending.packet.GetS2CType, _HttpRequest.Result, GetKey(sending.serverType));
				}
				catch (Exception e)
				{
					error = e;
				}
			}
			_FakeReply = null;
			_HttpRequest = null;

			try
			{
				if (error != null)
				{
					OnError(sending, error);
				}
				else if (reply == null)
				{
					// 로컬 서버가 처리하지 않는 패킷 (GCMRegistration): 응답 없음
					if (GameApplication.LogNetwork)
					{
						Debug.Log(string.Format("[NetManager] No reply to {0} \n", sending.packet.packetType));
					}
				}
				else
				{
					OnReceive(reply);
				}
			}
			finally
			{
				// 응답 처리 중에 보낸 요청은 여기서 시작
				_Sending = null;
				_SendState = SendInfoState.Idle;
				SendNext();
			}
		}

		void OnError(SendInfo sending, Exception error)
		{
			Debug.LogError(string.Format("[NetManager] {0} failed: {1} \n", sending.packet.packetType, error.GetBaseException().Message));
			if (_Delegate_OnReceiveError != null)
			{
				_Delegate_OnReceiveError(sending.packet, () => Send(sending.packet, sending.serverType));
			}
		}

		void OnReceive(PacketBase reply)
		{
			if (GameApplication.LogNetwork)
			{
				Debug.Log(string.Format("[NetManager] Receive {0} \n", reply.packetType));
			}

			HTTP_S2C_PacketBase s2c = reply as HTTP_S2C_PacketBase;
			if (s2c != null && s2c.ErrorCode == (int)NetCommon.ErrorCode.Success)
			{
				TakeConnectInfo(s2c);
			}

			NetDataContainer.SetData(reply);

			if (_Delegate_OnReceive != null)
			{
				_Delegate_OnReceive(reply);
			}
			NetReceiveCallback.Call(reply);
		}

		// 세션 접속 후 Auth 서버, 게임 접속 후 Game 서버의 주소와 키
		void TakeConnectInfo(HTTP_S2C_PacketBase reply)
		{
			S2C_ConnectSession session = reply as S2C_ConnectSession;
			if (session != null)
			{
				AddServerInfo(CreateServerInfo(ServerType.Auth, session.BaseURL_Auth));
				AESAuth = string.IsNullOrEmpty(session.AES_KEY) ? null : new AESRijndaelManaged(session.AES_KEY);
			}

			S2C_ConnectGame game = reply as S2C_ConnectGame;
			if (game != null)
			{
				AddServerInfo(CreateServerInfo(ServerType.Game, game.BaseURL_Game));
				AESGame = string.IsNullOrEmpty(game.AesPassword) ? null : new AESRijndaelManaged(game.AesPassword);
				_InstanceID = game.InstanceID;
			}
		}

		// 받은 서버도 Session 서버와 같은 방식 (FAKE 등)
		HttpConnectServerInfo CreateServerInfo(ServerType serverType, string baseURL)
		{
			HttpConnectServerInfo session = GetServerInfo(ServerType.Session);
			HttpConnectServerInfo info = new HttpConnectServerInfo { serverType = serverType, baseURL = baseURL };
			if (session != null)
			{
				info.osType = session.osType;
				info.serviceType = session.serviceType;
				info.senderType = session.senderType;
			}
			return info;
		}
		#endregion
	}
}
