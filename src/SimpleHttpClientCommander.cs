/*
 * Draws an on-screen debug window whose button sends a test account-info packet to the auth
 * server, and appends each packet passed to OnReceive to a text log shown in the same window.
 * Start must run first, since it registers OnReceive and adds the auth server entry to NetManager
 * that SendToAuth uses.
 */
using System.Text;
using System.Net.Sockets;
using UnityEngine;
using Utility;
using NetCommon;
using NetCommon.Client;


public class SimpleHttpClientCommander : Singleton<SimpleHttpClientCommander>
{
	public StringBuilder log = new StringBuilder();

	private Rect _WindowRect = new Rect(0, 0, Screen.width, Screen.height * 0.4f);
	private Vector2 scroll = Vector2.zero;

	// The auth server this debug window talks to; a scene or host points it at its own server.
	[SerializeField]
	private string _AuthURL = "https://203.0.113.20:10500";

	void Start()
	{
		NetReceiveCallback.AddReceiveCallback(OnReceive);

		NetManager.Instance.AddServerInfo(new HttpConnectServerInfo{serverType = ServerType.Auth, baseURL = _AuthURL, osType = RuntimePlatform.Android});
	}

	void OnGUI()
	{
		_WindowRect.width = Screen.width;
		_WindowRect.height = Screen.height * 0.4f;
		string title = "Client Commander";
		_WindowRect = GUI.Window(gameObject.GetHashCode(), _WindowRect, DrawWindow, title);
	}

	public void DrawWindow(int windowId)
	{
		if (GUILayout.Button("TestHttpSend"))
		{
			bool error_flag= true;

			// Three new AES objects replace NetManager's static session, auth and game ones before
			// every test send.
			NetManager.AESSession = new AESRijndaelManaged();
			NetManager.AESAuth = new AESRijndaelManaged();
			NetManager.AESGame = new AESRijndaelManaged();	
			C2S_Account_Info p = new C2S_Account_Info();
			string guid = HTTP_PacketBase.Serialize(p, NetManager.AESSession);
			NetManager.Instance.SendToAuth(p);			
		}

		scroll = GUILayout.BeginScrollView(scroll);
		GUILayout.TextArea(log.ToString());
		GUILayout.EndScrollView();

		// Only a 20-pixel strip at the top drags the window; the 10000 width covers any screen
		// width.
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}

	public void OnReceive(PacketBase p)
	{
		log.Append(p.ToString() + "\n\n" );
	}
	
}
