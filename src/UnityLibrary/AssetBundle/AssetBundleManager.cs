/*
 * Loads assets from asset bundles and caches each loaded bundle in an AssetBundleContainer keyed
 * by path. The static LoadObject splits a path into bundle directory and asset file, and the
 * instance LoadObject adds the platform suffix. It then serves the asset from a cached container
 * or hands the request to AssetLoader. The loader reports back through the IAssetLoadEvent
 * methods, which register the bundle and then fetch the asset for the caller. Initialize must run
 * before any load, because without it _AssetLoader is null and loads fail.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;
using System.IO;
using InGame;
using System;

namespace UnityLibrary.AssetBundle
{
	public class AssetBundleManager : Utility.SingletonNew<AssetBundleManager>, IAssetLoadEvent
	{        
		private AssetLoader         _AssetLoader;

		public class AssetURLInfo
		{
			public enum Platform
			{
				Android,
				iPhone
			};

			public enum Mode
			{
				Development,
				QA,
				Service
			};

			public		Mode		mode		= Mode.Development;
			public		Platform	platform	= Platform.Android;
			public		string		baseURL		= "__EMPTY__(-_-);;;;;";
			public		string		patchVer	= "1.0.0";

			public	string		GetURL()
			{
				// Enum values format as their names, so the defaults give baseURL +
				// "/Development/Android/" + patchVer + "/".
				return string.Format( "{0}/{1}/{2}/{3}/", baseURL, mode, platform, patchVer );
			}
		}
		private		AssetURLInfo				_urlInfo		= new AssetURLInfo();




		/// <summary>
		/// Lookups use the platform-suffixed bundle name, so an entry is found only when its
		/// FilePath matches that form.
		/// </summary>
		private Dictionary<string, AssetBundleContainer>	_LoadedAssetBundles = new Dictionary<string, AssetBundleContainer>();


		protected override void OnInstanceCreated()
		{
			// Creates an empty local bundle list file when none can be loaded.
			checkLocalVersionFileExist();
		}

		public	void	Initialize( AssetURLInfo info )
		{
			_urlInfo					=	info
						;
			// _urlInfo is replaced first, because GetBaseURL builds the loader's URL from it.
			_AssetLoader		= new AssetLoader( this, this, GetBaseURL() );
		}


		private void checkLocalVersionFileExist()
		{
			if( BundleInfoListLoader.LoadFromLocalFile(true) == null)
			{
				BundleInfoListLoader.SaveFile(new BundleInfoList() , true);
			}
		}

		public	string			GetBaseURL()
		{
			return _urlInfo.GetURL();
		}

		public void AddBundle(BundleDownloadInfo info)
		{
			// A path that is already registered keeps its existing container.
			if( ! _LoadedAssetBundles.ContainsKey(info.FilePath) )
			{
				AssetBundleContainer newContainer = new AssetBundleContainer( info );
				_LoadedAssetBundles.Add(info.FilePath, newContainer );
			}
		}

		public bool IsLoadedBundle(string name)
		{
			return _LoadedAssetBundles.ContainsKey(name);
		}

		public	void		ReleaseAllBundle()
		{
			GC.Collect();

			foreach ( var bundle in _LoadedAssetBundles.Values )
			{
				// Unload(false) frees the bundle data but leaves objects already loaded from it
				// alive.
				bundle.Unload(false);
			}
			// An unloaded bundle is loaded again on its next use.
			_LoadedAssetBundles.Clear();
			// After the cache is cleared, this frees assets that nothing references any more.
			Resources.UnloadUnusedAssets();
		}

		public	void 		DestroyAssetBundle ( string bundleName )
		{
			GC.Collect();

			AssetBundleContainer bundle = null;
			_LoadedAssetBundles.TryGetValue(bundleName, out bundle);

			if ( bundle != null )
			{
				bundle.DestroyObjectList();
				// Unload(true) also unloads objects loaded from the bundle, after the container
				// destroys its own object list.
				bundle.Unload(true);

				_LoadedAssetBundles.Remove(bundleName);
			}
		}

		public	void			DestroyAllBundles()
		{
			GC.Collect();

			foreach ( var bundle in _LoadedAssetBundles.Values )
			{
				bundle.DestroyObjectList();
				bundle.Unload(true);
			}

			_LoadedAssetBundles.Clear();
		}


		
		public static BundleDownloadInfo LoadObject( string bundlePath, System.Action<UnityEngine.Object> onAssetLoadComplete )
		{
            // A null or empty path calls the callback with null and returns null.
            if( string.IsNullOrEmpty(bundlePath) == true )
            {
                Debug.LogError( string.Format( "[AssetBundleManager] LoadObject bundlePath is null \n") );

                if (onAssetLoadComplete != null)
                    onAssetLoadComplete( null );

                return null;
            }

			// For "Manager/GameConstData.prefab", bundleName is "GameConstData.prefab" and
			// abLocalPath is "Manager". They are then passed as asset and bundle, in that order.
			string bundleName = Path.GetFileName(bundlePath);
			string abLocalPath = Path.GetDirectoryName(bundlePath);

			// A path without a directory, such as "Item.prefab", is rejected and gives null.
			if( string.IsNullOrEmpty(abLocalPath) || 
				string.IsNullOrEmpty(bundleName) )
			{
				Debug.LogError( string.Format( "[AssetBundleManager] LoadObject invalid bundlePath id = [{0}] \n" , bundlePath  ) );
				return null;
			}

			return Instance.LoadObject( abLocalPath, bundleName, onAssetLoadComplete );
		}

		public void StopLoad(BundleDownloadInfo loadInfo)
		{
			_AssetLoader.StopLoad(loadInfo);
		}

		public BundleDownloadInfo LoadObject( string bundleName, string assetName, System.Action<UnityEngine.Object> onAssetLoadComplete )
		{
            // For example, "UI\Icons" becomes "UI/Icons.iPhone" when the platform is iPhone.
            bundleName = bundleName.Replace( @"\", "/" );
			bundleName = bundleName + "." + _urlInfo.platform;


			
			if(  null == _AssetLoader )
			{
				Debug.LogError( "Fatal Error <No AssetBundle Manager>" );
				return null;
			}

			UnityEngine.Object assetInContainer = loadAssetFromConatiner(bundleName, assetName);
			if (null != assetInContainer)
			{
				if (onAssetLoadComplete != null)
					onAssetLoadComplete(assetInContainer);
				return null;
			}
			// Otherwise the loader's download info comes back so the caller can pass it to
			// StopLoad.
			return _AssetLoader.Load(bundleName, assetName, onAssetLoadComplete);
		}

		private UnityEngine.Object loadAssetFromConatiner(string bundleName, string assetName)
		{
			AssetBundleContainer bundlecontainer = null;
			_LoadedAssetBundles.TryGetValue(bundleName, out bundlecontainer);


			if (bundlecontainer != null)
			{
				UnityEngine.Object obj = bundlecontainer.Get_Or_LoadObject(assetName);
				return obj;
			}

			return null;
		}

		public AssetBundleContainer getAssetBundleFromContainer(string bundleName)
		{
			AssetBundleContainer bundlecontainer = null;
			_LoadedAssetBundles.TryGetValue(bundleName, out bundlecontainer);

			return bundlecontainer;
		}

		public void OnAssetLoadComplete(AssetLoadInfo info)
		{
			if (info == null)
			{
				Debug.LogError("[AssetBundleManager] => OnAssetLoadComplete error info is null \n");
				return;
			}

			// The bundle is registered before the lookup so the lookup below can find it.
			AddBundle(info.DownloadInfo);
			UnityEngine.Object obj = loadAssetFromConatiner(info.BundleName, info.AssetName);
			
			if ( null != obj )
			{
				if (info.onAssetLoadComplete != null)
					info.onAssetLoadComplete( obj );

				return;
			}

			// When the bundle loaded but the asset is not found, the callback gets null.
			if (info.onAssetLoadComplete != null)
				info.onAssetLoadComplete(null);
		}

		public void OnAssetDependencyLoadComplete(AssetLoadInfo info)
		{
			if (info == null)
			{
				Debug.LogError("[AssetBundleManager] => OnAssetLoadComplete error info is null \n");
				return;
			}

			// Dependency bundles are only registered, and no asset callback runs.
			AddBundle( info.DownloadInfo );
		}

		public void OnAssetLoadError(string errorMsg)
		{
			Debug.LogError("[AssetBundleManager] => OnAssetLoadComplete Error\n" + errorMsg + "\n");
		}
	}
}
