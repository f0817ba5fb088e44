using UnityEngine;

namespace UnityLibrary.Log
{
	/// <summary>
	/// On-device log console: a draggable OnGUI window (480x800 virtual space) listing the lines
	/// UnityLogManager caught, with a text filter; closed, it folds to a small window with an
	/// open button.
	/// </summary>
	public class LogWindow : MonoBehaviour
	{
		string _Title = "Log";
		string _Filter = string.Empty;
		Rect _WindowRect = new Rect(0, 0, 480, 300);
		Rect _ButtonRect = new Rect(0, 0, 100, 0);
		bool _Open = true;
		Vector2 _Scroll = Vector2.zero;

		void Awake()
		{
			if (!UnityLogManager.IsExist())
				UnityLogManager.CreateInstance();
		}

		/// <summary>
		/// An empty title keeps "Log"; filter shows only lines that contain it (empty = all).
		/// </summary>
		public void Initialize(string title, string filter, Rect windowRect, Rect buttonRect)
		{
			if (!string.IsNullOrEmpty(title))
				_Title = title;
			_Filter = filter ?? string.Empty;
			_WindowRect = windowRect;
			_ButtonRect = buttonRect;
		}

		void OnGUI()
		{
			Utility.GUI.ScreenMatrix(480, 800);

			if (_Open)
				_WindowRect = GUI.Window(GetHashCode(), _WindowRect, DrawWindow, _Title);
			else
				_ButtonRect = GUI.Window(GetHashCode(), _ButtonRect, DrawButton, _Title);
		}

		void DrawButton(int windowId)
		{
			if (GUILayout.Button("Open"))
				_Open = true;

			GUI.DragWindow(new Rect(0, 0, 10000, 20));
		}

		void DrawWindow(int windowId)
		{
			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Close"))
				_Open = false;
			if (GUILayout.Button("Clear") && UnityLogManager.IsExist())
				UnityLogManager.Instance.Clear();
			GUILayout.EndHorizontal();

			_Filter = GUILayout.TextField(_Filter);

			_Scroll = GUILayout.BeginScrollView(_Scroll);
			if (UnityLogManager.IsExist())
			{
				foreach (UnityLogManager.LogLine line in UnityLogManager.Instance.Lines)
				{
					if (_Filter.Length > 0 && !line.text.Contains(_Filter))
						continue;

					GUI.color = line.type == LogType.Log ? Color.white : (line.type == LogType.Warning ? Color.yellow : Color.red);
					GUILayout.Label(line.text);
				}
				GUI.color = Color.white;
			}
			GUILayout.EndScrollView();

			GUI.DragWindow(new Rect(0, 0, 10000, 20));
		}
	}
}
