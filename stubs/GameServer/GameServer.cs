// Stand-in for the game's Session, Auth and Game servers, not the real servers: a plain HTTP
// listener on 127.0.0.1 that decodes each request as HTTP_PacketBase does (URL escaping, AES with
// that server's key, JSON), answers it through the project's own offline server
// (LocalGameLogicServer) and encodes the reply the same way.
//
// One listener serves all three: the session server at the base URL, Auth at <base>auth and Game
// at <base>game. The ConnectSession reply names the Auth URL and key, the ConnectGame reply the
// Game URL and key. Requests are answered one at a time, on the listener's own thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using NetCommon;
using UnityEngine;

public class GameServer : IDisposable
{
	public readonly string BaseURL;
	readonly HttpListener _Listener = new HttpListener();
	readonly AESRijndaelManaged _SessionKey = new AESRijndaelManaged();
	readonly string _AuthKey = Guid.NewGuid().ToString("N");
	readonly string _GameKey = Guid.NewGuid().ToString("N");
	readonly Dictionary<PacketType, Type> _RequestTypes = new Dictionary<PacketType, Type>();

	GameServer(int port)
	{
		BaseURL = string.Format("http://127.0.0.1:{0}/", port);
		// 요청 타입: each C2S packet class by the packet type its constructor sets
		foreach (Type type in typeof(HTTP_C2S_PacketBase).Assembly.GetTypes())
		{
			if (type.IsAbstract == false && typeof(HTTP_C2S_PacketBase).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				_RequestTypes[((PacketBase)Activator.CreateInstance(type)).packetType] = type;
			}
		}
	}

	/// <summary>
	/// Listens on 127.0.0.1:port and answers until Dispose. The offline server uses the local DB
	/// of the current persistent path (PlayerPrefs) and the loaded DataManager tables.
	/// </summary>
	public static GameServer Start(int port)
	{
		GameServer server = new GameServer(port);
		server._Listener.Prefixes.Add(server.BaseURL);
		server._Listener.Start();
		new Thread(server.Run) { IsBackground = true, Name = "GameServer" }.Start();
		return server;
	}

	public void Dispose()
	{
		_Listener.Close();
	}

	void Run()
	{
		while (_Listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = _Listener.GetContext();
			}
			catch (Exception)
			{
				return;	// closed
			}
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		string body = string.Empty;
		try
		{
			string request;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				request = reader.ReadToEnd();
			}
			string path = context.Request.Url.AbsolutePath.Trim('/');
			AESRijndaelManaged key = path == "auth" ? new AESRijndaelManaged(_AuthKey) : path == "game" ? new AESRijndaelManaged(_GameKey) : _SessionKey;

			// ct first (any request class reads it), then the request as its own class
			PacketType packetType = HTTP_PacketBase.Deserialize(typeof(C2S_ConnectSession), request, key).packetType;
			HTTP_C2S_PacketBase packet = (HTTP_C2S_PacketBase)HTTP_PacketBase.Deserialize(_RequestTypes[packetType], request, key);

			PacketBase reply = LocalGameLogicServer.Process(packet);
			PlayerPrefs.Save();
			if (reply is S2C_ConnectSession session)
			{
				session.BaseURL_Auth = BaseURL + "auth";
				session.AES_KEY = _AuthKey;
			}
			if (reply is S2C_ConnectGame game)
			{
				game.BaseURL_Game = BaseURL + "game";
				game.AesPassword = _GameKey;
			}
			// 응답 없음 (GCMRegistration): an empty body, which the client reads as no reply
			if (reply != null)
			{
				body = HTTP_PacketBase.Serialize((HTTP_PacketBase)reply, key);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[GameServer] " + context.Request.Url.AbsolutePath + " : " + e.Message);
			context.Response.StatusCode = 500;
		}

		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.ContentType = "text/plain";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
