// Stand-in for Unity's Resources, TextAsset, AssetBundle, WWW, WWWForm, Caching and ScriptableObject,
// not the real engine. Assets come from what the host registers (EngineHost); WWW reads file:// URLs
// from disk and http(s) URLs with HttpClient on a background task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (path == null) return null;
			if (EngineHost._resources.TryGetValue(path, out Object o) && o) return o;
			return EngineHost.ResourceFallback?.Invoke(path);
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// This stub always returns an empty array, whereas Unity returns every asset found under
		/// the given Resources folder.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		/// <summary>
		/// Does nothing in this stub, whereas Unity unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() { _bytes = new byte[0]; }
		// Stand-in only: an asset with the given name and bytes.
		public TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes ?? new byte[0]; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public override string ToString() { return text; }
	}

	public class AssetBundle : Object
	{
		readonly IDictionary<string, Object> _assets;
		// Stand-in only: a bundle answering from the given assets (the first one is mainAsset).
		public AssetBundle(string name, IDictionary<string, Object> assets)
		{
			this.name = name;
			_assets = assets ?? new Dictionary<string, Object>();
		}
		public Object mainAsset { get { return _assets.Values.FirstOrDefault(); } }
		public bool Contains(string name) { return _assets.ContainsKey(name); }
		public Object Load(string name) { return _assets.TryGetValue(name, out Object o) ? o : null; }
		public Object Load(string name, Type type)
		{
			Object o = Load(name);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}
		public T Load<T>(string name) where T : Object { return Load(name) as T; }
		public Object LoadAsset(string name, Type type) { return Load(name, type); }
		public Object[] LoadAll() { return _assets.Values.ToArray(); }
		public Object[] LoadAll(Type type) { return _assets.Values.Where(type.IsInstanceOfType).ToArray(); }
		/// <summary>
		/// Does nothing in this stub, whereas Unity frees the bundle and, when the argument is
		/// true, the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
		public static AssetBundle CreateFromFile(string path) { return EngineHost.BundleSource?.Invoke(path); }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
		readonly List<(string field, byte[] data, string file)> _files = new List<(string, byte[], string)>();
		/// <summary>
		/// Always a fresh, empty dictionary in this stub, whereas Unity's form reports its
		/// Content-Type header here.
		/// </summary>
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
		public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// The mimeType argument is ignored in this stub, whereas Unity sends it as the part's
		/// content type.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { _files.Add((fieldName, contents, fileName)); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
		internal HttpContent Content()
		{
			if (_files.Count == 0) return new FormUrlEncodedContent(_fields);
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in _fields) m.Add(new StringContent(f.Value), f.Key);
			foreach ((string field, byte[] bytes, string file) in _files) m.Add(new ByteArrayContent(bytes), field, file ?? field);
			return m;
		}
	}

	// A coroutine that yields it resumes when isDone.
	public class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task _task;
		byte[] _bytes;
		string _error;
		AssetBundle _bundle;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form?.Content()) { }
		public WWW(string url, byte[] postData) : this(url, postData == null ? null : new ByteArrayContent(postData)) { }
		/// <summary>
		/// The headers argument is ignored in this stub, whereas Unity sends these headers with the
		/// request.
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData) { }
		WWW(string url, HttpContent post)
		{
			this.url = url;
			if (url != null && (url.StartsWith("http://") || url.StartsWith("https://")))
			{
				_task = Task.Run(() => Fetch(post));
				return;
			}
			try
			{
				string path = url != null && url.StartsWith("file://") ? new Uri(url).LocalPath : null;
				if (path == null) _error = "Unsupported URL";
				else _bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { _error = "Couldn't open file " + url + ": " + e.Message; }
		}
		async Task Fetch(HttpContent post)
		{
			try
			{
				HttpResponseMessage r = post == null ? await _client.GetAsync(url) : await _client.PostAsync(url, post);
				_bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { _error = e.InnerException?.Message ?? e.Message; }
		}

		public string url { get; private set; }
		public bool isDone { get { return _task == null || _task.IsCompleted; } }
		/// <summary>
		/// Only ever 0 or 1 in this stub, whereas Unity reports fractional progress while the
		/// request runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? _bytes ?? new byte[0] : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public AssetBundle assetBundle { get { return _bundle ?? (_bundle = isDone ? EngineHost.BundleSource?.Invoke(url) : null); } }
		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW w = new WWW(url, (HttpContent)null, true);
			w._bundle = EngineHost.BundleSource?.Invoke(url);
			if (w._bundle == null) w._error = "Cannot load cached AssetBundle: " + url;
			return w;
		}
		WWW(string url, HttpContent post, bool bundleOnly) { this.url = url; }

		// Form escaping as Unity's WWW does it: UTF-8, %XX for reserved characters, '+' for space.
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
		public static bool CleanCache() { return true; }
		public static bool IsVersionCached(string url, int version) { return false; }
	}
}
