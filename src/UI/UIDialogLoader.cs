/*
 * Loads dialog GameObjects and hands them to a completion callback. The type-based overloads read
 * the first UIDialogPathAttribute on the dialog class, including inherited ones, and pass its
 * ResType and Path to the dispatcher. The dispatcher either instantiates a Resources prefab,
 * instantiates an asset-bundle object, or looks up an existing instance of the type in the scene.
 * Failed loads log an error and call onComplete with null, so callers must handle a null
 * GameObject.
 */
using System;
using System.Reflection;
using Utility;
using UnityLibrary.AssetBundle;

namespace UI
{
	public static class UIDialogLoader
	{
		public static void LoadDlg(Type dlgType, Action<UnityEngine.GameObject> onComplete)
		{
			//클래스 어트리뷰트 찾어서 경로 가져온다.
			Object[] array = dlgType.GetCustomAttributes(typeof(UIDialogPathAttribute), true);
			
			// GetCustomAttributes returns an empty array when nothing matches; in that case the
			// caller is told through onComplete with null.
			if(null == array || 0 == array.Length)
			{
				UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] LoadDlg Failed{0}, UIDialogPathAttribute is empty ", dlgType.ToString()));
				onComplete(null);
				return;
			}
			
			// If several attributes are found, only the first is used.
			UIDialogPathAttribute attribute = array[0] as UIDialogPathAttribute;
			
			LoadDlg(dlgType, attribute.ResType, attribute.Path, onComplete);
		}
		
		public static void LoadDlg<T>(Action<UnityEngine.GameObject> onComplete) where T : UIDialogBase
		{
			//클래스 어트리뷰트 찾어서 경로 가져온다.
			Object[] array = typeof(T).GetCustomAttributes(typeof(UIDialogPathAttribute), true);
			
			if(null == array || 0 == array.Length)
			{
				UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] LoadDlg Failed{0}, UIDialogPathAttribute is empty ", typeof(T).ToString()));
                onComplete(null);
				return;
			}
			
			UIDialogPathAttribute attribute = array[0] as UIDialogPathAttribute;
			
			LoadDlg(typeof(T), attribute.ResType, attribute.Path, onComplete);
		}
		
		/// <summary>
		/// onComplete is invoked only by the branch that matches resType; a value outside these
		/// three leaves it uncalled.
		/// </summary>
		public static void LoadDlg(Type dlgType, DialogResType resType, string path, Action<UnityEngine.GameObject> onComplete)
		{
			if(resType == DialogResType.Resources)
			{
				LoadDlg_Resource(path, onComplete);
			}
			else if(resType == DialogResType.AssetBundle)
			{
				LoadDlg_AssetBundle(path, onComplete);
			}
			else if(resType == DialogResType.ExistInScene)
			{
				FindDlg_InTheScene(dlgType, path, onComplete);
			}
		}
		
		static void LoadDlg_Resource(string path, Action<UnityEngine.GameObject> onComplete)
		{
			UnityEngine.GameObject dlgPre = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
			
			if(null == dlgPre)
			{
				UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] Dlg Load Filed = {0} \n", path));
                onComplete(null);
				return;
			}
			
			UnityEngine.GameObject dlg = UnityEngine.Object.Instantiate(dlgPre) as UnityEngine.GameObject;
			// Instantiate appends "(Clone)" to the name. Stripping it makes the instance name
			// equal the prefab name, which is also where UIBase.ID comes from.
			dlg.name = dlg.name.Replace("(Clone)", string.Empty);
			
			onComplete(dlg);
		}
		
		static void LoadDlg_AssetBundle(string path, Action<UnityEngine.GameObject> onComplete)
		{
			// onComplete is called from inside the LoadObject callback, so its timing follows
			// AssetBundleManager rather than this method.
			AssetBundleManager.LoadObject(path, (UnityEngine.Object obj) => 
			{
				if(null == obj)
				{
					UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] Dlg Load Filed = {0} \n", path));
					onComplete(null);
					return;
				}
				
				UnityEngine.GameObject dlg = UnityEngine.Object.Instantiate(obj) as UnityEngine.GameObject;
				dlg.name = dlg.name.Replace("(Clone)", string.Empty);
				onComplete(dlg);
			});
		}
		
		static void FindDlg_InTheScene(Type dlgType, string path, Action<UnityEngine.GameObject> onComplete)
		{
			// Nothing is instantiated here. The first active object of dlgType found in the scene
			// is returned, and path is used only in the error message.
			UnityEngine.MonoBehaviour dlg = UnityEngine.Object.FindObjectOfType(dlgType) as UnityEngine.MonoBehaviour;
			
			if(null == dlg)
			{
				UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] Dlg Load Filed = {0} \n", path));
				onComplete(null);
				return;
			}
			
			onComplete(dlg.gameObject);
		}
		
		/// <summary>
		/// Unlike the dialog loaders, this passes the loaded prefab itself rather than an instance;
		/// UIBase spawns copies of it from pools.
		/// </summary>
		public static void LoadEffect_Resource(string path, Action<UnityEngine.GameObject> onComplete)
		{
			UnityEngine.GameObject dlgPre = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
			
			if(null == dlgPre)
			{
				UnityEngine.Debug.LogError(string.Format("[UIDialogLoader] Dlg Load Filed = {0} \n", path));
                onComplete(null);
				return;
			}
			
			onComplete(dlgPre);
		}

	}
}
