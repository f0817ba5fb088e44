// Stand-in only (no such class in the real engine): the host's and the tests' handle on the engine
// stand-in, playing the part of Unity's player (frame loop, scenes, resources, bundles, log).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "GamePersistentData");
		internal static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();

		public static float FrameTime = 1f / 30f;
		public static Func<string, Object> ResourceFallback;
		public static Func<string, AssetBundle> BundleSource;
		public static Action<string> LogSink = Console.WriteLine;

		public static string PersistentDataPath
		{
			get { return _persistentDataPath; }
			set { _persistentDataPath = value; PlayerPrefs.Load(); }
		}

		public static void Reset()
		{
			Engine.Clear();
			_resources.Clear();
			ResourceFallback = null;
			BundleSource = null;
			Time.ResetClock();
			Application._loadedLevelName = "";
			Application._logCallback = null;
			GUI._pressed = null;
			GUI.EndFrame();
			Input._keyDownFrame = -1;
			PlayerPrefs.Load();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !done(); i++) Engine.Frame();
			return done();
		}

		public static void RegisterScene(string name, Action build) { Engine._scenes[name] = build; }

		public static void RegisterResource(string path, Object asset) { _resources[path] = asset; }

		// The next GUI.Button or GUILayout.Button drawn with this text returns true, once.
		public static void PressGuiButton(string label) { GUI._pressed = label; }

		// In the next frame, each text field drawn under a label with this text (the first field
		// after it) returns this text, as if typed there.
		public static void TypeGuiField(string label, string text) { GUI._typed[label] = text; }

		// The player's quit, as at the end of the host's run: OnApplicationQuit sent, PlayerPrefs written.
		public static void Quit() { Engine.Quit(); }

		// Input.GetKeyDown(key) is true in the next frame (e.g. Escape, Android's back key).
		public static void PressKey(KeyCode key) { Input._keyDown = key; Input._keyDownFrame = Time.frameCount + 1; }

		public static GameObject BuildPrefab(string name, params Type[] components) { return Engine.BuildPrefab(name, components); }
	}
}
