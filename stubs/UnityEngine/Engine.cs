// Stand-in for the Unity player loop, not the real engine: the scene's objects, the lifecycle
// messages (OnGUI once a frame), coroutines, Invoke timers, deferred Destroy, scene loads and
// Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		class InvokeEntry { public MonoBehaviour owner; public string name; public float due, rate; }
		static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static string _pendingLevel;
		internal static bool _pendingAdditive;
		static bool _quit;
		static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static void Register(GameObject go) { _objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return _objects.ToArray().Where(g => !g._destroyed); }
		internal static void MakeAsset(GameObject go)
		{
			foreach (GameObject g in go.Subtree(true)) { g._asset = true; _objects.Remove(g); }
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			IEnumerable<GameObject> live = SceneObjects().Where(g => g.activeInHierarchy);
			if (type == typeof(GameObject)) return live;
			return live.SelectMany(g => g._components.ToArray()).Where(c => GameObject.Is(c, type));
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, bool withArg)
		{
			if (_methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && (n == 0 || (withArg && n == 1))) { found = m; if (n == (withArg ? 1 : 0)) break; }
				}
			}
			return _methods[(type, name, withArg)] = found;
		}

		internal static object Call(Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = Find(c.GetType(), name, withArg);
			if (m == null) return null;
			return Run(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}
		static object Run(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		static void Message(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name, false);
			if (m == null) return;
			object r = Run(c, m, null);
			if (r is IEnumerator e && c is MonoBehaviour mb && !c._destroyed) StartCoroutine(mb, e, null);
		}
		internal static bool Send(GameObject[] targets, string name, object value)
		{
			bool any = false;
			foreach (GameObject g in targets)
				foreach (Component c in g._components.ToArray())
				{
					if (c is Transform || c._destroyed) continue;
					MethodInfo m = Find(c.GetType(), name, true);
					if (m == null) continue;
					any = true;
					Run(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			return any;
		}

		// ---- lifecycle ----
		internal static void Added(Component c)
		{
			if (!c._go._asset && c._go.activeInHierarchy) Activate(c);
		}
		static void Activate(Component c)
		{
			if (c is Transform || c._destroyed) return;
			if (!c._awoken) { c._awoken = true; Message(c, "Awake"); }
			if (c.IsEnabled && !c._enabledCalled && !c._destroyed && c._go.activeInHierarchy) { c._enabledCalled = true; Message(c, "OnEnable"); }
		}
		static void Deactivate(Component c, bool stopCoroutines)
		{
			if (!c._enabledCalled) return;
			c._enabledCalled = false;
			Message(c, "OnDisable");
			if (stopCoroutines && c is MonoBehaviour mb) StopCoroutines(mb, x => true);
		}
		internal static void ChangeActivation(GameObject go, Action change)
		{
			if (go._asset) { change(); return; }
			List<GameObject> all = go.Subtree(true).ToList();
			bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < all.Count; i++)
			{
				bool now = all[i].activeInHierarchy;
				if (now == before[i] || all[i]._destroyed) continue;
				foreach (Component c in all[i]._components.ToArray())
				{
					if (now) Activate(c); else Deactivate(c, true);
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b._go == null || b._go._asset || !b._awoken || b._destroyed) return;
			if (b._enabled && b._go.activeInHierarchy && !b._enabledCalled) { b._enabledCalled = true; Message(b, "OnEnable"); }
			else if (!b._enabled) Deactivate(b, false);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!_destroys.Any(d => ReferenceEquals(d.Key, obj))) _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		/// <summary>
		/// A Transform passed here takes its whole GameObject with it, whereas Unity refuses to
		/// destroy a Transform component and only logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				List<GameObject> all = go.Subtree(true).ToList();
				List<Component> comps = all.SelectMany(g => g._components).ToList();
				foreach (Component c in comps) if (!go._asset) Deactivate(c, true);
				foreach (Component c in comps) if (!go._asset && c._awoken && !(c is Transform)) { c._awoken = false; Message(c, "OnDestroy"); }
				go.transform._parent?._children.Remove(go.transform);
				go.transform._parent = null;
				foreach (GameObject g in all) { g._destroyed = true; _objects.Remove(g); }
				foreach (Component c in comps) Gone(c);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c)
			{
				if (!c._go._asset) { Deactivate(c, true); if (c._awoken) Message(c, "OnDestroy"); }
				c._go._components.Remove(c);
				Gone(c);
			}
			else obj._destroyed = true;
		}
		static void Gone(Component c)
		{
			c._destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner._go == null || owner._go._asset || !owner._go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { _owner = owner, _root = routine, _method = method };
			co._stack.Push(routine);
			_coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			while (!co._done)
			{
				IEnumerator top = co._stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co._done) return;
				if (!moved)
				{
					co._stack.Pop();
					if (co._stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { co._stack.Push(inner); continue; }
				co._wait = y;
				co._frame = Time.frameCount;
				co._readyTime = y is WaitForSeconds w ? Time.time + w._seconds : 0f;
				return;
			}
		}
		static void Finish(Coroutine co) { co._done = true; _coroutines.Remove(co); }
		static bool Ready(Coroutine co)
		{
			switch (co._wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.frameCount > co._frame && Time.time >= co._readyTime - 1e-5f;
				case WWW w: return w.isDone;
				case Coroutine c: return c._done;
				case AsyncOperation a: return a.isDone;
				default: return Time.frameCount > co._frame;
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in _coroutines.ToArray())
				if (ReferenceEquals(co._owner, owner) && which(co)) Finish(co);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			_invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			_invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return _invokes.Any(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));
		}

		// ---- the frame ----
		static IEnumerable<Component> Live()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.ToArray()).ToArray();
		}
		/// <summary>
		/// Unlike Unity's player loop, this frame runs no FixedUpdate, physics step or collision
		/// and trigger messages; it goes through Start, Update, Invoke timers, coroutines,
		/// LateUpdate, OnGUI, end-of-frame coroutines, due Destroy calls and a pending scene load,
		/// in that order.
		/// </summary>
		internal static void Frame()
		{
			Time.Advance(EngineHost.FrameTime);
			foreach (Component c in Live())
				if (c._enabledCalled && !c._started && !c._destroyed) { c._started = true; Message(c, "Start"); }
			foreach (Component c in Live())
				if (c._enabledCalled && c._started && !c._destroyed) Message(c, "Update");
			foreach (InvokeEntry e in _invokes.OrderBy(x => x.due).ToArray())
			{
				if (!_invokes.Contains(e) || Time.time < e.due - 1e-5f) continue;
				if (e.owner._destroyed) { _invokes.Remove(e); continue; }
				if (e.rate < 0f) _invokes.Remove(e); else e.due += Math.Max(e.rate, 1e-4f);
				Call(e.owner, e.name, null, false);
			}
			foreach (Coroutine co in _coroutines.ToArray())
				if (!co._done && Ready(co)) Advance(co);
			foreach (Component c in Live())
				if (c._enabledCalled && c._started && !c._destroyed) Message(c, "LateUpdate");
			foreach (Component c in Live())
				if (c._enabledCalled && c._started && !c._destroyed) Message(c, "OnGUI");
			GUI.EndFrame();
			foreach (Coroutine co in _coroutines.ToArray())
				if (!co._done && co._wait is WaitForEndOfFrame) Advance(co);
			foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
			{
				if (Time.time < d.Value - 1e-5f) continue;
				_destroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			if (_pendingLevel != null) LoadPending();
		}
		// What the player does as it quits (once): OnApplicationQuit to the scene's active objects,
		// then PlayerPrefs written to disk.
		internal static void Quit()
		{
			if (_quit) return;
			_quit = true;
			foreach (Component c in Live())
				if (!c._destroyed) Message(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
		static void LoadPending()
		{
			string name = _pendingLevel;
			bool additive = _pendingAdditive;
			_pendingLevel = null;
			if (!_scenes.TryGetValue(name, out Action build)) { Debug.LogError("Level '" + name + "' couldn't be loaded: no scene of that name is registered."); return; }
			if (!additive)
				foreach (GameObject g in SceneObjects().Where(g => g.transform._parent == null && !g._keep).ToArray())
					if (!g._destroyed) DestroyNow(g);
			Application._loadedLevelName = name;
			build();
		}

		internal static void Clear()
		{
			foreach (GameObject g in SceneObjects().Where(g => g.transform._parent == null).ToArray())
				if (!g._destroyed) DestroyNow(g);
			_objects.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_destroys.Clear();
			_scenes.Clear();
			_pendingLevel = null;
			_quit = false;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null) || original._destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(src, map, pairs);
			root.name = src.name + "(Clone)";
			foreach ((Component a, Component b) in pairs)
			{
				CopyFields(a, b, a.GetType(), map);
				if (a is Behaviour ba) ((Behaviour)b)._enabled = ba._enabled;
			}
			foreach (GameObject g in root.Subtree(true)) { g._asset = false; Register(g); }
			if (parent != null) root.transform.SetParent(parent, false);
			foreach (GameObject g in root.Subtree(true).ToArray())
				if (g.activeInHierarchy && !g._destroyed)
					foreach (Component c in g._components.ToArray()) Activate(c);
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject dst = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
			dst._activeSelf = src._activeSelf;
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			map[src] = dst; map[st] = dt;
			foreach (Component c in src._components)
			{
				if (c is Transform) continue;
				Component n = (Component)New(c.GetType());
				n._go = dst;
				dst._components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in st._children)
			{
				GameObject cg = CloneTree(child._go, map, pairs);
				cg.transform._parent = dt;
				dt._children.Add(cg.transform);
			}
			return dst;
		}
		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}
		static readonly Type[] _engineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object) };
		/// <summary>
		/// Copies every instance field declared below the engine base types, private and
		/// NonSerialized ones included, and skips only delegates; Unity's Instantiate copies
		/// serialized fields only, so in Unity the rest keep what the constructor and field
		/// initializers give them.
		/// </summary>
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && Array.IndexOf(_engineBases, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : uo;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Type) return v;
			if (map.TryGetValue(v, out object seen)) return seen;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			// Dictionaries are copied entry by entry here, while Unity does not serialize them, so
			// a clone made by Unity does not carry over their entries.
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				object n = Activator.CreateInstance(t);
				map[v] = n;
				if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				else foreach (object e in (IList)v) ((IList)n).Add(CopyValue(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System"))
			{
				object n = New(t);
				map[v] = n;
				CopyFields(v, n, t, map);
				return n;
			}
			return v;
		}

		// ---- prefabs built by the host ----
		internal static GameObject BuildPrefab(string name, Type[] components)
		{
			GameObject go = new GameObject(name, true);
			List<Component> built = components.Select(go.AddComponent).ToList();
			foreach (Component c in built)
				for (Type t = c.GetType(); t != null && Array.IndexOf(_engineBases, t) < 0; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), true);
						Type ft = f.FieldType;
						if (!serialized || ft.IsAbstract || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
						if (f.GetValue(c) is Object cur && cur) continue;
						GameObject child = new GameObject(f.Name, true);
						child.transform._parent = go.transform;
						go.transform._children.Add(child.transform);
						f.SetValue(c, ft == typeof(GameObject) ? child : (object)child.AddComponent(ft));
					}
			return go;
		}
	}
}
