// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour, not the real engine: the messages
// (Awake, Start, Update...) are called by Engine; coroutines and Invoke timers run in its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _enabledCalled, _started;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go?.transform; } }
		public override string name { get { return _go?.name; } set { if (_go != null) _go.name = value; } }
		/// <summary>
		/// Any string is stored and compared here, while Unity's tag setter and CompareTag reject a
		/// tag that is not defined in the project.
		/// </summary>
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public bool CompareTag(string tag) { return _go.tag == tag; }

		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(string type) { return _go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return _go.GetComponents(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return _go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return _go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { _go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { _go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { _go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _go.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessageUpwards(methodName, value, options); }

		// Legacy shortcuts of the 4.x API.
		public Renderer renderer { get { return _go.renderer; } }
		public Collider collider { get { return _go.collider; } }
		public Camera camera { get { return _go.camera; } }
		public GUITexture guiTexture { get { return _go.guiTexture; } }
		public Animation animation { get { return _go.animation; } }
		public AudioSource audio { get { return _go.audio; } }
		public Rigidbody rigidbody { get { return _go.rigidbody; } }
		public Light light { get { return _go.light; } }
		public ParticleSystem particleSystem { get { return _go.particleSystem; } }

		internal virtual bool IsEnabled { get { return true; } }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
		internal override bool IsEnabled { get { return _enabled; } }
		public bool isActiveAndEnabled { get { return _enabled && _go != null && _go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.Call(this, methodName, value, true) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c._root == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c._method == methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
