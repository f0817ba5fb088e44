/*
 * Holds one downloaded asset bundle and a cache of the GameObjects loaded from it, keyed by asset
 * file name without folder or extension. Get_Or_LoadObject fills the cache on the first request
 * for a name and serves later requests from it. ClearEmptyObjects drops entries whose objects have
 * since been destroyed, and DestroyObjectList or Unload(true) destroy every cached object before
 * the bundle itself is released.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

namespace UnityLibrary.AssetBundle
{
    public class AssetBundleContainer
    {
        private BundleDownloadInfo info;
        private Dictionary<string, UnityEngine.Object> objectList = new Dictionary<string, UnityEngine.Object>();

        private AssetBundleContainer()
        {

        }

        public AssetBundleContainer(BundleDownloadInfo i)
        {
            // A missing assetLoadInfo is only logged; the container is still built around the
            // given info.
            if (i.assetLoadInfo == null)
            {
                UnityEngine.Debug.LogError("test");
            }

            info = i;
        }
        
        public string bundleName
        {
            get { return info.FilePath; }
        }

        public UnityEngine.AssetBundle ThisAssetBundle
        {
            get { return info.thisAssetBundle; }
        }

        public UnityEngine.Object Get_Or_LoadObject(string assetName)
        {
            // Folder and extension are dropped, so "UI/Icons/sword.prefab" and "sword" share the
            // cache key and bundle lookup name "sword".
            string keyName = Path.GetFileNameWithoutExtension(assetName);
            if (objectList.ContainsKey(keyName))
            {
                return objectList[keyName];
            }

            if (null == info || null == info.thisAssetBundle)
            {
                UnityEngine.Debug.LogError(string.Format("{0} {1}어셋번들이 데이터가 NULL 임", info.FilePath, assetName));
                return null;
            }

            if (false == info.thisAssetBundle.Contains(keyName))
            {
            
                UnityEngine.Debug.LogError(string.Format("[AssetBundleContainer] Get_Or_CreateObject asset is not exist => [{0}]\n", keyName));
                return null;
            }

            //유니스는 스프라이트를 로드시 에러가 남, GameObject로 불러와서 만들어줘야함
            GameObject o = info.thisAssetBundle.Load(keyName, typeof(GameObject)) as GameObject;
            if (null == o)
            {
                UnityEngine.Debug.LogError(string.Format("[AssetBundleContainer] AssetBundle.Load is null => [{0}]\n", assetName));
                return null;
            }

            // Only non-null loads reach the cache, so a failed load is tried again on the next
            // request.
            objectList.Add(keyName, o);
            return o;
        }

        public GameObject GetMainAsset()
        {
            return info.thisAssetBundle.mainAsset as GameObject;
        }

        public bool IsListEmpty()
        {
            return objectList.Count == 0;
        }

        public void ClearEmptyObjects()
        {
            List<string> destroyList = new List<string>();
            foreach (var o in objectList)
            {
                // Unity's overloaded null check is also true for destroyed objects, so this
                // catches entries destroyed elsewhere.
                if (o.Value == null)
                    destroyList.Add(o.Key);
            }

            // Keys are collected first because removing from a dictionary while enumerating it
            // throws.
            foreach (var name in destroyList)
            {
                objectList.Remove(name);
            }
        }

        public void DestroyObjectList()
        {
            foreach (var o in objectList.Values)
            {
                // The true argument lets Unity destroy objects that are assets, as objects loaded
                // from a bundle are.
                UnityEngine.Object.DestroyImmediate(o, true);
            }
            objectList.Clear();
        }

        public void Unload(bool unloadAllLoadedObject)
        {
            if (unloadAllLoadedObject)
            {
                DestroyObjectList();
            }

            if (null != info.thisAssetBundle)
                info.thisAssetBundle.Unload(unloadAllLoadedObject);
        }
    }
}
