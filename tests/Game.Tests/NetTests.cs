using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NetCommon;
using NetCommon.Client;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The network layer: NetManager loaded from its prefab, answering through the local server
	/// (FAKE) or over HTTP, the packet codec and the server time helper.
	/// </summary>
	[Collection("Engine")]
	public class NetTests : IDisposable
	{
		readonly string _OldPath = EngineHost.PersistentDataPath;
		readonly string _Path = Path.Combine(Path.GetTempPath(), "NetTests_" + Guid.NewGuid().ToString("N"));
		readonly List<PacketBase> _Received = new List<PacketBase>();

		public NetTests()
		{
			Directory.CreateDirectory(_Path);
			EngineHost.PersistentDataPath = _Path;
			EngineHost.Reset();
			NetManager._Delegate_OnSend = null;
			NetManager._Delegate_OnReceive = null;
			NetManager._Delegate_OnReceiveError = null;
			NetReceiveCallback.AddReceiveCallback(OnReceive);
		}

		public void Dispose()
		{
			NetReceiveCallback.RemoveReceiveCallback(OnReceive);
			EngineHost.Reset();
			EngineHost.PersistentDataPath = _OldPath;
			Directory.Delete(_Path, true);
		}

		void OnReceive(PacketBase packet)
		{
			_Received.Add(packet);
		}

		// As GameApplication does it: the prefab Manager/NetManager, its Session entry set.
		internal static NetManager LoadNetManager(string sessionURL, SenderType senderType)
		{
			GameObject prefab = EngineHost.BuildPrefab("NetManager", typeof(NetManager));
			prefab.GetComponent<NetManager>()._ServerInfoList.Add(new HttpConnectServerInfo { serverType = ServerType.Session, baseURL = sessionURL, senderType = senderType });
			EngineHost.RegisterResource("Manager/NetManager", prefab);
			UnityEngine.Object.Instantiate(Resources.Load("Manager/NetManager") as GameObject);
			return NetManager.Instance;
		}

		// One reply per request, reaching the callback and stored in NetDataContainer.
		T Request<T>(Action send) where T : HTTP_S2C_PacketBase
		{
			int count = _Received.Count;
			send();
			Assert.True(EngineHost.RunUntil(() => _Received.Count > count, 3));
			T reply = Assert.IsType<T>(Assert.Single(_Received.GetRange(count, _Received.Count - count)));
			Assert.Same(reply, NetDataContainer.GetData(reply.packetType));
			return reply;
		}

		[Fact]
		public void Login_AsTheIntroDoes_ReachesTheGameServerThroughTheLocalServer()
		{
			TableAssets.LoadDataManager();
			NetManager net = LoadNetManager("", SenderType.FAKE);
			List<PacketBase> sent = new List<PacketBase>();
			NetManager._Delegate_OnSend = p => sent.Add(p);

			S2C_ConnectSession session = Request<S2C_ConnectSession>(() => net.SendToSession(new C2S_ConnectSession()));
			Assert.Equal(ErrorCode.Success, session.ErrorCodeEnum);
			Assert.Equal(SenderType.FAKE, net.GetServerInfo(ServerType.Auth).senderType);

			S2C_Account_Info info = Request<S2C_Account_Info>(() => net.SendToAuth(new C2S_Account_Info()));
			Assert.Equal(ErrorCode.Auth_Account_IsNotExist, info.ErrorCodeEnum);
			Assert.Equal(ErrorCode.Success, Request<S2C_Account_Create>(() => net.SendToAuth(new C2S_Account_Create())).ErrorCodeEnum);
			Assert.Equal(ErrorCode.Success, Request<S2C_Account_Login>(() => net.SendToAuth(new C2S_Account_Login())).ErrorCodeEnum);

			S2C_GameServerInfo servers = Request<S2C_GameServerInfo>(() => net.SendToAuth(new C2S_GameServerInfo()));
			S2C_ConnectGame game = Request<S2C_ConnectGame>(() => net.SendToAuth(new C2S_ConnectGame { GameServerID = servers.InfoList[0].ID }));
			Assert.Equal(1, game.InstanceID);

			// The next Game request carries the instance id; every Auth request carried the device UUID.
			net.SendToGame(new C2S_InitializeLoading());
			Assert.Equal(1, ((HTTP_C2S_GamePacket)sent[sent.Count - 1]).InstanceID);
			Assert.Equal(5, sent.FindAll(p => p is HTTP_C2S_AuthPacket a && a.UUID == LocalDB.LocalDBManager.DB_ACCOUNT.data.UUID && a.UUID != null).Count);
		}

		[Fact]
		public void Requests_GoOneAtATime_AndRepliesComeOnAFrame()
		{
			NetManager net = LoadNetManager("", SenderType.FAKE);
			List<PacketType> order = new List<PacketType>();
			NetManager._Delegate_OnSend = p => order.Add(p.packetType);
			NetManager._Delegate_OnReceive = p => order.Add(p.packetType);

			net.SendToSession(new C2S_ConnectSession());
			net.SendToAuth(new C2S_Account_Info());
			Assert.Empty(_Received);

			EngineHost.Step(2);
			Assert.Equal(new[] { PacketType.ConnectSession, PacketType.ConnectSession, PacketType.Account_Info, PacketType.Account_Info }, order);
			Assert.Equal(2, _Received.Count);
		}

		[Fact]
		public void TransportFailure_GoesToTheErrorDelegate_WithARetry()
		{
			NetManager net = LoadNetManager("http://127.0.0.1:1", SenderType.UnityHTTP);
			int errors = 0;
			Action retry = null;
			NetManager._Delegate_OnReceiveError = (p, onRetry) => { errors++; retry = onRetry; };

			net.SendToSession(new C2S_ConnectSession());
			Assert.True(RunUntilReal(() => errors == 1));
			retry();
			Assert.True(RunUntilReal(() => errors == 2));
			Assert.Empty(_Received);
		}

		// HTTP replies arrive on another thread: frames need real time between them.
		internal static bool RunUntilReal(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				EngineHost.Step();
				Thread.Sleep(10);
			}
			return done();
		}

		[Fact]
		public void Packet_SurvivesTheCodecWithItsKey_AndFailsWithAnotherKey()
		{
			AESRijndaelManaged key = new AESRijndaelManaged("0123456789abcdef0123456789abcdef");
			S2C_ConnectGame packet = new S2C_ConnectGame { BaseURL_Game = "http://127.0.0.1/a b+c&d=%", AesPassword = "p2", InstanceID = 77 };

			string wire = HTTP_PacketBase.Serialize(packet, key);
			S2C_ConnectGame back = Assert.IsType<S2C_ConnectGame>(HTTP_PacketBase.Deserialize(typeof(S2C_ConnectGame), wire, key));

			Assert.Equal(packet.BaseURL_Game, back.BaseURL_Game);
			Assert.Equal(77, back.InstanceID);
			Assert.Equal(PacketType.ConnectGame, back.packetType);
			Assert.ThrowsAny<Exception>(() => HTTP_PacketBase.Deserialize(typeof(S2C_ConnectGame), wire, new AESRijndaelManaged("fedcba9876543210fedcba9876543210")));
		}

		[Fact]
		public void ReceiveCallbacks_RemovedWhileDispatching_AreNotCalled()
		{
			int calls = 0;
			NetReceiveCallback.OnReceiveCallback second = p => calls++;
			NetReceiveCallback.OnReceiveCallback first = null;
			first = p => { NetReceiveCallback.RemoveReceiveCallback(first); NetReceiveCallback.RemoveReceiveCallback(second); };
			NetReceiveCallback.AddReceiveCallback(first);
			NetReceiveCallback.AddReceiveCallback(second);

			NetReceiveCallback.Call(new S2C_Account_Info());

			Assert.Equal(0, calls);
			Assert.Single(_Received);
		}

		[Fact]
		public void UnixTime_RoundTripsWithTheGmtOffset()
		{
			DateTime utc = new DateTime(2024, 3, 5, 6, 7, 8, DateTimeKind.Utc);
			int gmt = 9 * 3600;

			long sec = UnixDateTimeHelper.ToUnixTimeTotalSecond(utc, gmt);

			Assert.Equal(1709618828L + gmt, sec);
			Assert.Equal(UnixDateTimeHelper.ToUnixDateTime(utc, gmt), sec.FromUnixTime());
			Assert.Equal(utc, (sec - gmt).FromUnixTime());
		}
	}
}
