/*
 * Gives a MonoBehaviour type T one shared instance, found in the scene or else instantiated from a
 * Resources prefab whose path comes from PrefabAttribute on T. Instance runs CreateInstance on
 * every access, while PrefabInstance returns the component on the loaded prefab asset without
 * instantiating it.
 */
using System;
using System.Reflection;
using UnityEngine;

using Utility;

namespace Utility
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class PrefabAttribute : System.Attribute
	{
		private string _name;

		public PrefabAttribute( string name )
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}


	public abstract class SingletonPrefab<T> : MonoBehaviour where T : SingletonPrefab<T>
	{
		// T instance.
		protected static T instance;
		protected static T prefabInstance;

		public static T Instance
		{
			get
			{
				CreateInstance();

				return instance;
			}
		}

		#region Static Method
		// Instantiate and create singleton in scene.
		public static void CreateInstance()
		{
			//If instance is not null, shouldn't make it again.
			if (null == instance)
			{
				// A scene object found here is given the OnInstanceCreated callback at the end of
				// this method.
				instance = (T)FindObjectOfType(typeof(T));

				if (null == instance)
				{
					// 프리팹에서 찾아옴
					GameObject prefabResource = Resources.Load(GetPrefabName()) as GameObject;
					if (null == prefabResource)
						throw new Exception( string.Format("[{0}] Resource.Load is Null : {1} \n", typeof(T).Name, GetPrefabName()));

					// This local shadows the static prefabInstance field, which stays untouched
					// here.
					GameObject prefabInstance = UnityEngine.Object.Instantiate(prefabResource) as GameObject;
					prefabInstance.name = typeof(T).Name;
					instance = prefabInstance.GetComponent<T>();
					if(null == instance)
						throw new Exception( string.Format("[{0}] GetComponent is Null : {1} \n", typeof(T).Name, GetPrefabName()));

					// Awake of the new copy has already called OnInstanceCreated.
					return;
				}

				// Instance create callback.
				instance.OnInstanceCreated();
			}
		}

		// Destroy instance.
		public static void DestroyInstance()
		{
			if (null == instance)
				return;

			// DestroyImmediate removes the whole GameObject at once; clearing instance lets the
			// next Instance access find or load a new one.
			DestroyImmediate(instance.gameObject);
			instance = null;
		}

		/// <summary>
		/// Returns the T component on the prefab asset itself, cached after the first load; no
		/// scene copy is made, and a failed load or missing component throws.
		/// </summary>
		public static T PrefabInstance
		{
			get
			{
				if (null == prefabInstance)
				{
					// 프리팹에서 찾아옴
					GameObject prefabInstance = Resources.Load(GetPrefabName()) as GameObject;
					if (null == prefabInstance)
						throw new Exception(string.Format("[{0}] Resource.Load is Null : {1} \n", typeof(T).Name, GetPrefabName()));

					// The class-qualified name reaches the static field past the local of the same
					// name; the return below, outside that block, reads the static field.
					SingletonPrefab<T>.prefabInstance = prefabInstance.GetComponent<T>();
					if (null == SingletonPrefab<T>.prefabInstance)
						throw new Exception(string.Format("[{0}] GetComponent is Null : {1} \n", typeof(T).Name, GetPrefabName()));
				}

				return prefabInstance;
			}
		}

		public static string GetPrefabName()
		{
			if(Attribute.IsDefined( typeof(T), typeof(PrefabAttribute) ))
			{
				PrefabAttribute attrib = (PrefabAttribute)Attribute.GetCustomAttribute( typeof(T), typeof(PrefabAttribute) );
				string prefabName = attrib.Name;
				try
				{
					return prefabName;
				}
				catch (Exception e)
				{
					Debug.LogError("[AppSingletonPrefab] GetPrefabName(), could not instantiate prefab even though prefab attribute was set: " + e.Message + "\n" + e.StackTrace);
				}
			}
			else
			{
				Debug.LogError("[AppSingletonPrefab] GetPrefabName(), Must Have PrefabAttribute Attribute");
			}

			// Without the attribute the full type name becomes the path, e.g. Utility.Foo for a
			// class Foo in namespace Utility.
			return typeof(T).ToString();
		}

		public static bool IsExist()
		{
			return (null != instance);
		}
		#endregion

		#region Private Method
		#region Dynamic
		#region Unity
		protected void Awake()
		{
			// Verify stantiate and setting instance.
			if (null == instance)
			{
				// Only the first object to wake claims the slot; later ones neither replace it nor
				// get the callback.
				instance = this as T;

				// Instance create callback.
				OnInstanceCreated();
			}			
		}
		#endregion

		// Instance create callback method.
		protected virtual void OnInstanceCreated() { }
		#endregion
		#endregion
	}
}
