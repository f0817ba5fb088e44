/*
 * Runs a TCP listener on port (13000 by default) that accepts clients asynchronously and wraps
 * each in a TcpState keyed by an increasing connectionId. TcpState gathers incoming bytes in a
 * MemoryStream until a read returns less than its 1024-byte buffer, then passes the whole message
 * on and starts a fresh receive. Awake publishes the component as the static instance, and the
 * static log is shared with TcpState and the server window.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;
using System.IO;
using NetCommon;

class SimpleTcpServer : MonoBehaviour
{
	public static SimpleTcpServer instance;
	public int connectionId;
	public bool useEncript;

	Dictionary<int, TcpState> tcpConnectList = new Dictionary<int, TcpState>();
	public int port = 13000;

	public static StringBuilder log = new StringBuilder();

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
    void Start()
    {
        StartServer(port);
    }

    public void StartServer(int port)
    {
		log.Append("[Server] \t Start Server \n");

		TcpListener server = null;
		server = new TcpListener(port);
		// 5 is the listen backlog of connections waiting to be accepted.
		server.Start(5);
		server.BeginAcceptTcpClient(new AsyncCallback(Accept), server);
    }

	void Accept(IAsyncResult ar)
	{
		TcpListener serverSock = (TcpListener)ar.AsyncState;
		log.Append(string.Format("[Server] \t Accept : {0}\n", serverSock.LocalEndpoint));
		TcpClient client = serverSock.EndAcceptTcpClient(ar);
		if (client != null)
		{
			serverSock.BeginAcceptSocket(new AsyncCallback(Accept), serverSock);

			client.Client.UseOnlyOverlappedIO = true;

			TcpState st = new TcpState(client);
			// connectionId is the next key to hand out, so it also counts accepted clients.
			tcpConnectList.Add(connectionId++, st);
			st.BeginReceive();
		}
	}

	public void SendMessageAll(byte[] bytes)
	{
		foreach (var kv in tcpConnectList)
		{			
			// Each send leaves the connection's pending receive as it is.
			kv.Value.BeginSend(bytes);
		}
	}

    //유효하지 않은 소켓이면 false
    public static bool IsConnected(Socket socket)
    {
        try
        {
            // A socket that polls readable with no bytes available has been closed by the peer; a
            // SocketException also counts as not connected.
            return !(socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0);
        }
        catch (SocketException) { return false; }
    }
}

public class TcpState
{
    private const int BUFFER_SIZE = 1024;

	public TcpClient client;
	public byte[] bufferRead;
	public MemoryStream ms;

    public TcpState(TcpClient _client)
    {
		bufferRead = new byte[BUFFER_SIZE];
		ms = new MemoryStream();
		this.client = _client;
    }

	public void BeginSend(byte[] data)
	{
		SimpleTcpServer.log.Append(string.Format("[Server] \t SendData : {0} Size {1}\n", client.Client.LocalEndPoint.ToString(), data.Length));
		client.Client.BeginSend(data, 0, data.Length, SocketFlags.None, OnBeginSend, this);
	}

	public void OnBeginSend(IAsyncResult ar)
	{
		TcpState state = ar.AsyncState as TcpState;
		state.client.Client.EndSend(ar);
	}

	public void BeginReceive()
	{
		ms = new MemoryStream();
		client.Client.BeginReceive(bufferRead, 0, bufferRead.Length, SocketFlags.None, OnBeginReceive, this);
	}

	internal void OnBeginReceive(IAsyncResult ar)
	{
		TcpState state = ar.AsyncState as TcpState;
		int iBytesRead = state.client.Client.EndReceive(ar);

		SimpleTcpServer.log.Append(string.Format("[Server] \t OnReceive : {0} read {1} \n\n", client.Client.LocalEndPoint.ToString(), iBytesRead));
		if (iBytesRead > 0)
		{
			state.ms.Write(state.bufferRead, 0, iBytesRead);
			// A full 1024-byte read is taken to mean more data follows: 2500 bytes arriving as
			// 1024, 1024 and 452 are joined and delivered as one 2500-byte array.
			if (iBytesRead == BUFFER_SIZE)
			{
				//더 읽어야 한다.
				client.Client.BeginReceive(bufferRead, 0, bufferRead.Length, SocketFlags.None, OnBeginReceive, this);
				return;
			}
			else
			{
				byte[] buffer = state.ms.ToArray();
				RecevieComplete(buffer);
				BeginReceive();
				return;
		    }        
        }
		else
		{
			// A zero-byte read means the peer closed; whatever was gathered is passed on before
			// the client is closed, and no new receive is started.
			byte[] buffer = state.ms.ToArray();
			RecevieComplete(buffer);
			state.client.Close();
			return;
		}
	}

	private void RecevieComplete(byte[] data)
	{
	}
}
