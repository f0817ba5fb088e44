using UnityEngine;

namespace Utility
{
	/// <summary>
	/// Scene singleton; Instance only finds an existing component and never creates one, so it can
	/// return null.
	/// </summary>
	public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		// T instance.
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (null != instance)
					return instance;

				instance = (T)FindObjectOfType(typeof(T));
				return instance;
			}
		}

		/// <summary>
		/// Clears the static reference even if this object was not the registered instance.
		/// </summary>
		public void OnDestroy()
		{
			instance = null;

			OnInstanceDestroyed();
		}

		#region Static Method
		// Instantiate and create singleton in scene.
		public static void CreateInstance()
		{
			//If instance is not null, shouldn't make it again.
			if (null != instance)
				return;


			//Create instance from gameObject.
			GameObject objInstance = new GameObject(typeof(T).Name);
			// AddComponent runs Awake at once, and Awake sees instance still null, so
			// OnInstanceCreated is called.
			instance = objInstance.AddComponent<T>();
		}

		// Destroy instance.
		public static void DestroyInstance()
		{
			if (null == instance)
				return;

			// Destroys the whole GameObject, not just the component, right away.
			DestroyImmediate(instance.gameObject);
			instance = null;
		}

		public static bool IsExist()
		{
			return (null != instance);
		}
		#endregion

		#region Private Method
		#region Dynamic
		#region Unity
		/// <summary>
		/// The first instance to wake wins; later copies are kept but not registered.
		/// </summary>
		protected void Awake()
		{
			// Verify stantiate and setting instance.
			if (null == instance)
			{
				instance = this as T;

				// Instance create callback.
				OnInstanceCreated();
			}
		}
		protected void Start()
		{
			OnInstanceStarted();
		}
		#endregion

		protected virtual void OnInstanceStarted() {}
		// Instance create callback method.
		protected virtual void OnInstanceCreated() {}

		// Instance destroy callback method. It's called when it's destoryed.
		protected virtual void OnInstanceDestroyed() {}
		#endregion
		#endregion
	}

	/// <summary>
	/// Like Singleton, except Instance creates a new GameObject when none exists in the scene.
	/// </summary>
	public abstract class SingletonNew<T> : MonoBehaviour where T : SingletonNew<T>
	{
		// T instance.
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (null != instance)
					return instance;

				CreateInstance();
				return instance;
			}
		}

		#region Static Method
		// Instantiate and create singleton in scene.
		public static void CreateInstance()
		{
			//If instance is not null, shouldn't make it again.
			if (null != instance)
				return;

			// An object already in the scene is used before a new one is made.
			instance = (T)FindObjectOfType(typeof(T));

			if (null == instance)
			{
				//Create instance from gameObject.
				GameObject objInstance = new GameObject(typeof(T).Name);
				instance = objInstance.AddComponent<T>();
			}
		}

		// Destroy instance.
		public static void DestroyInstance()
		{
			if (null == instance)
				return;

			DestroyImmediate(instance.gameObject);
			instance = null;
		}

		public static bool IsExist()
		{
			return (null != instance);
		}
		#endregion

		protected virtual void OnInstanceCreated() { }

		// Instance destroy callback method. It's called when it's destoryed.
		protected virtual void OnInstanceDestroyed() { }

		public void OnDestroy()
		{
			instance = null;

			OnInstanceDestroyed();
		}

		#region Dynamic
		#region Unity
		protected void Awake()
		{
			// Verify stantiate and setting instance.
			if (null == instance)
			{
				instance = this as T;

				// Instance create callback.
				OnInstanceCreated();
			}
		}
		protected void Start()
		{
			OnInstanceStarted();
		}
		#endregion

		protected virtual void OnInstanceStarted() { }
		#endregion
	}

}
