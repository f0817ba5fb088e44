/*
 * Draws a server debug window, placed from half the screen height down, showing SimpleTcpServer's
 * port, its next connectionId and the shared server log.
 */
using UnityEngine;
using System.Net.Sockets;
using NetCommon;


public class SimpleTcpServerCommander : MonoBehaviour
{
	private Rect _WindowRect = new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.4f);
	private Vector2 scroll = Vector2.zero;

	void OnGUI()
	{
		_WindowRect.width = Screen.width;
		_WindowRect.height = Screen.height * 0.4f;
		string title = "Server Commander";
		_WindowRect = GUI.Window(gameObject.GetHashCode(), _WindowRect, DrawWindow, title);
	}

	public void DrawWindow(int windowId)
	{
		GUILayout.BeginVertical("box");
		{
			GUILayout.Label("Server Info");
			// SimpleTcpServer.instance is set in that component's Awake, so this window needs a
			// SimpleTcpServer in the scene or the first draw throws.
			GUILayout.Label("port : " + SimpleTcpServer.instance.port.ToString());
			GUILayout.Label("connectionId : " + SimpleTcpServer.instance.connectionId.ToString());

			SendTest();

			scroll = GUILayout.BeginScrollView(scroll);
			GUILayout.TextArea(SimpleTcpServer.log.ToString());
			GUILayout.EndScrollView();
		}
		GUILayout.EndVertical();

		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}

	private void SendTest()
	{
		if (GUILayout.Button("test send all"))
		{
		}
	}

}
