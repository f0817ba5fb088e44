using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NetCommon;
using NetCommon.Client;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// NetManager over HTTP (senderType not FAKE) against the stand-in server of stubs/GameServer,
	/// started in this process on a free loopback port. The server answers through the same offline
	/// server as FAKE mode; client and server share PlayerPrefs here, under disjoint keys (the client's
	/// DeviceUUID/Option/UserInfo, the server's DB_*), as they do in FAKE mode.
	/// </summary>
	[Collection("Engine")]
	public class HttpServerTests : IDisposable
	{
		readonly string _OldPath = EngineHost.PersistentDataPath;
		readonly List<string> _Paths = new List<string>();
		readonly List<PacketBase> _Received = new List<PacketBase>();

		public HttpServerTests()
		{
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
			foreach (string path in _Paths)
				Directory.Delete(path, true);
		}

		void OnReceive(PacketBase packet)
		{
			_Received.Add(packet);
		}

		// A fresh program run on an empty persistent folder (so an empty local DB).
		void FreshRun()
		{
			string path = Path.Combine(Path.GetTempPath(), "HttpServerTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			_Paths.Add(path);
			EngineHost.PersistentDataPath = path;
			EngineHost.Reset();
			_Received.Clear();
		}

		T Request<T>(Action send) where T : HTTP_S2C_PacketBase
		{
			int count = _Received.Count;
			send();
			Assert.True(NetTests.RunUntilReal(() => _Received.Count > count));
			return Assert.IsType<T>(_Received[_Received.Count - 1]);
		}

		// The intro's login on a new device and its first Game request, then a hero level-up.
		List<HTTP_S2C_PacketBase> LoginAndLevelUp(NetManager net)
		{
			List<HTTP_S2C_PacketBase> replies = new List<HTTP_S2C_PacketBase>();
			replies.Add(Request<S2C_ConnectSession>(() => net.SendToSession(new C2S_ConnectSession())));
			replies.Add(Request<S2C_Account_Info>(() => net.SendToAuth(new C2S_Account_Info())));
			replies.Add(Request<S2C_Account_Create>(() => net.SendToAuth(new C2S_Account_Create())));
			replies.Add(Request<S2C_Account_Login>(() => net.SendToAuth(new C2S_Account_Login())));
			S2C_GameServerInfo servers = Request<S2C_GameServerInfo>(() => net.SendToAuth(new C2S_GameServerInfo()));
			replies.Add(servers);
			replies.Add(Request<S2C_ConnectGame>(() => net.SendToAuth(new C2S_ConnectGame { GameServerID = servers.InfoList[0].ID })));
			replies.Add(Request<S2C_InitializeLoading>(() => net.SendToGame(new C2S_InitializeLoading())));
			replies.Add(Request<S2C_Hero_LevelUp>(() => net.SendToGame(new C2S_Hero_LevelUp { HeroID = 10001 })));
			return replies;
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		[Fact]
		public void LoginAndHeroLevelUp_OverHttp_GiveTheFakeModeResults()
		{
			TableAssets.LoadDataManager();
			FreshRun();
			List<HTTP_S2C_PacketBase> fake = LoginAndLevelUp(NetTests.LoadNetManager("", SenderType.FAKE));

			FreshRun();
			List<HTTP_S2C_PacketBase> http;
			NetManager net;
			using (GameServer server = GameServer.Start(FreePort()))
			{
				net = NetTests.LoadNetManager(server.BaseURL, SenderType.UnityHTTP);
				http = LoginAndLevelUp(net);
				Assert.Equal(server.BaseURL + "game", net.GetServerInfo(ServerType.Game).baseURL);
				// The server cheat window's "Exp추가" sends 0: the server adds an amount of its own.
				C2S_Cheat cheat = new C2S_Cheat { CheatSubType = NetCommon.Cheat.Cheat_SubType.Cheat_SubType_AddUserExp, Exp = 0 };
				Assert.Equal(((S2C_InitializeLoading)http[6]).Exp + 1000, Request<S2C_Cheat>(() => net.SendToGame(cheat)).Exp);
			}

			Assert.Equal(SenderType.UnityHTTP, net.GetServerInfo(ServerType.Game).senderType);
			Assert.NotNull(NetManager.AESGame);
			Assert.Equal(fake.ConvertAll(r => r.ErrorCodeEnum), http.ConvertAll(r => r.ErrorCodeEnum));
			Assert.Equal(ErrorCode.Auth_Account_IsNotExist, http[1].ErrorCodeEnum);
			Assert.Equal(((S2C_ConnectGame)fake[5]).InstanceID, ((S2C_ConnectGame)http[5]).InstanceID);
			S2C_Hero_LevelUp up = (S2C_Hero_LevelUp)http[7];
			Assert.Equal(ErrorCode.Success, up.ErrorCodeEnum);
			Assert.Equal(2, up.Lv);
			Assert.Equal(JsonConvert.SerializeObject(fake[7]), JsonConvert.SerializeObject(up));
		}
	}
}
