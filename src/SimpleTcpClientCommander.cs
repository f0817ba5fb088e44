/*
 * Draws a debug window that lists, as text, every packet passed to OnReceive once Start has
 * registered it with NetReceiveCallback; OnGUI resizes the window to full width and 40% of the
 * screen height each time it runs.
 */
using System.Text;
using System.Net.Sockets;
using UnityEngine;
using Utility;
using NetCommon;

public class SimpleTcpClientCommander : Singleton<SimpleTcpClientCommander>
{
	public StringBuilder log = new StringBuilder();

	private Rect _WindowRect = new Rect(0, 0, Screen.width, Screen.height * 0.4f);
	private Vector2 scroll = Vector2.zero;

	void Start()
	{
		NetReceiveCallback.AddReceiveCallback(OnReceive);
	}

	void OnGUI()
	{
		_WindowRect.width = Screen.width;
		_WindowRect.height = Screen.height * 0.4f;
		string title = "Client Commander";
		// GUI.Window needs an id that differs from other windows drawn in the frame; the
		// GameObject's hash code serves as that id.
		_WindowRect = GUI.Window(gameObject.GetHashCode(), _WindowRect, DrawWindow, title);
	}

	public void DrawWindow(int windowId)
	{
		if (GUILayout.Button("Send UpdateServer Info"))
		{

		}

		scroll = GUILayout.BeginScrollView(scroll);
		GUILayout.TextArea(log.ToString());
		GUILayout.EndScrollView();

		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}

	public void OnReceive(PacketBase p)
	{
		// The two newlines leave a blank line between logged packets.
		log.Append(p.ToString() + "\n\n" );
	}
	
}
