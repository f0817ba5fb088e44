// Stand-in for Unity's Application, Screen, Time, Input, Debug, PlayerPrefs, LayerMask and
// SystemInfo, not the real engine. Android, 480x800, a fixed time step a frame, nothing pressed.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Application
	{
		internal static string _loadedLevelName = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static string dataPath { get { return persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(persistentDataPath, "StreamingAssets"); } }
		/// <summary>
		/// Fixed at 1.0, where Unity returns the build's version string.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.standin.game"; } }
		public static string loadedLevelName { get { return _loadedLevelName; } }
		public static bool isLoadingLevel { get { return Engine._pendingLevel != null; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback _logCallback;
		public static void RegisterLogCallback(LogCallback handler) { _logCallback = handler; }

		public static void LoadLevel(string name) { Engine._pendingLevel = name; Engine._pendingAdditive = false; }
		public static void LoadLevelAdditive(string name) { Engine._pendingLevel = name; Engine._pendingAdditive = true; }
		/// <summary>
		/// Only logs the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[Application.OpenURL] " + url); }
		// The player quits: OnApplicationQuit sent, PlayerPrefs written; the host's frames go on.
		public static void Quit() { Debug.Log("[Application.Quit]"); Engine.Quit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 480x800 and SetResolution is ignored, while Unity reports and
		/// changes the real display.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static float dpi { get { return 240f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		/// <summary>
		/// realtimeSinceStartup advances by the fixed step, not the wall clock as in Unity, and
		/// only deltaTime and time are scaled: with step 0.02 and timeScale 0.5, time gains 0.01
		/// while unscaledTime and realtimeSinceStartup gain 0.02.
		/// </summary>
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void ResetClock()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Input
	{
		internal static KeyCode _keyDown;
		internal static int _keyDownFrame = -1;
		// True during the one frame after the host pressed the key (EngineHost.PressKey).
		public static bool GetKeyDown(KeyCode key) { return key == _keyDown && Time.frameCount == _keyDownFrame; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return false; }
		public static bool GetKey(string name) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetButtonDown(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }
		public static string inputString { get { return ""; } }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		static void Write(LogType type, object message)
		{
			string text = (message ?? "Null").ToString();
			// LogException gets the same [error] prefix as LogError, and the log callback always
			// receives an empty stack trace, where Unity passes one.
			EngineHost.LogSink?.Invoke((type == LogType.Log ? "[log] " : type == LogType.Warning ? "[warn] " : "[error] ") + text);
			Application._logCallback?.Invoke(text, "", type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void Break() { }
	}

	// A dictionary kept as JSON in <persistentDataPath>/PlayerPrefs.json; Save writes it.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _prefs = new Dictionary<string, object>();
		static PlayerPrefs() { Load(); }
		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			_prefs = new Dictionary<string, object>();
			try
			{
				if (File.Exists(FilePath)) _prefs = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? _prefs;
			}
			catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + FilePath + " is unreadable, starting empty: " + e.Message); }
		}
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(_prefs));
		}
		static bool IsNumber(object v) { return v is long || v is int || v is double || v is float; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return _prefs.TryGetValue(key, out object v) && IsNumber(v) ? Convert.ToInt32(v) : defaultValue; }
		public static void SetInt(string key, int value) { _prefs[key] = (long)value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return _prefs.TryGetValue(key, out object v) && IsNumber(v) ? Convert.ToSingle(v) : defaultValue; }
		public static void SetFloat(string key, float value) { _prefs[key] = (double)value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return _prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { _prefs[key] = value; }
		public static bool HasKey(string key) { return _prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { _prefs.Remove(key); }
		public static void DeleteAll() { _prefs.Clear(); }
	}

	public struct LayerMask
	{
		static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static int NameToLayer(string layerName) { return Array.IndexOf(_names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < _names.Length ? _names[layer] : ""; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "StandIn"; } }
		public static string deviceName { get { return "StandIn"; } }
		public static string operatingSystem { get { return "Android OS 4.4"; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static string graphicsDeviceName { get { return "StandIn"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
