/*
 * Loads a named asset from an asset bundle. Load looks the bundle up in a bundle info list that is
 * read once from local storage and cached, and checks that the asset is listed in it. It then
 * queues the dependency bundle first when one is named, queues the bundle itself and starts the
 * downloader. Each queued download gets an AssetLoadInfo attached, so when the downloader reports
 * back through the IBundleDownloadEvent methods, completion is routed to eventReceiver as either a
 * dependency or a main-asset completion. Lookup failures are reported to eventReceiver and return
 * null before anything is queued.
 */
using System;
using UnityEngine;

namespace UnityLibrary.AssetBundle
{
    //서버 혹은 로컬 파일에 존재하는 에셋번들에서 오브젝트를 가져온다
    public class AssetLoader : IBundleDownloadEvent
    {
        private IAssetLoadEvent eventReceiver;
        private IBundleDownloader bundleLoader;
        
        private BundleInfoList _CashedBundleInfoList = null;    //!< 로컬 파일에 존재하는 에셋번들 리스트
        
        private AssetLoader() { }
        
        public AssetLoader(MonoBehaviour manager, IAssetLoadEvent eventReceiver, string baseURL)
        {
            this.eventReceiver = eventReceiver;
            // The downloader reports its progress, errors and completions back to this object,
            // which relays them to eventReceiver.
            bundleLoader = new WWWBundleDownloader(baseURL, manager, this);
        }

        //: 에셋을 로드한다.
        public BundleDownloadInfo Load(string bundleName, string assetName, Action<UnityEngine.Object> onAssetLoadComplete)
        {
            //에셋번들정보를 읽어온다.
            BundleInfo info = LoadLocalBundleInfo(bundleName);
            if (info == null)
            {
                eventReceiver.OnAssetLoadError(
                    string.Format("LoadObject Failed( Bundle Can't Found ) Check Bundle-Asset Name,UpperLower Case\n\t=>BundleName : {0}\n\t=>AssetName : {1}", bundleName, assetName));
                return null;
            }

            //에셋번들에 에셋이 존재하는지 확인
            if (info.AssetList.ContainsKey(assetName) == false)
            {
                eventReceiver.OnAssetLoadError(string.Format("[AssetBundleManager] : LoadObject Failed( Asset Can't Found )\n\t=>BundleName : {0}\n\t=>AssetName : {1}", bundleName, assetName));
                return null;
            }
            
            //에셋번들이 의존하는 번들이 존재하는지 확인
            if (!string.IsNullOrEmpty(info.DependencyBundleName) && info.DependencyBundleName != "None")
            {
                //에셋번들 정보를 읽어온다.
                BundleInfo dependencyBundleInfo = LoadLocalBundleInfo(info.DependencyBundleName);

                //의존 에셋번들에 정보가 없다면
                if (dependencyBundleInfo == null)
                {
                    eventReceiver.OnAssetLoadError(string.Format("[AssetBundleManager] : LoadObject Failed( DependencyBundleInfo Can't Found )\n\t=>BundleName : {0}\n", info.DependencyBundleName));
                    return null;
                }

                // The dependency task carries the same asset name and callback but is flagged as a
                // dependency. Only the main bundle's download info is returned to the caller.
                add_download(true, dependencyBundleInfo, assetName, onAssetLoadComplete);
            }

            //로드 요청
            BundleDownloadInfo result = add_download(false, info, assetName, onAssetLoadComplete);
            // Downloading starts only after both tasks are queued, so the dependency is queued
            // ahead of the main bundle.
            start_download();
            return result;
        }

        public void StopLoad(BundleDownloadInfo loadInfo)
        {
            bundleLoader.StopDownLoad(loadInfo);
        }

        private BundleDownloadInfo add_download(bool isDependencyBundle, BundleInfo bundleInfo, string assetName, Action<UnityEngine.Object> onAssetLoadComplete)
        {
            //번들로드 예약
            BundleDownloadInfo downloadInfo = bundleLoader.AddTask(bundleInfo);

            //에셋로드 정보생성 및 번들로드 정보에 연결
            AssetLoadInfo assetInfo = new AssetLoadInfo(isDependencyBundle, downloadInfo, assetName, onAssetLoadComplete);
            // This back-link is what OnDownloadTaskComplete reads to decide which completion event
            // to raise.
            downloadInfo.assetLoadInfo = assetInfo;
            
            return downloadInfo;
        }

        private void start_download()
        {
            //번들로드
            bundleLoader.StartDownload();
        }
        
        //: 로컬에 저장된 에셋번들파일의 정보를 가진 목록에서 에셋번들의 정보를 찾아온다.
        public BundleInfo LoadLocalBundleInfo(string bundleName)
        {
            // The list is loaded on first use and then reused, so later changes to the local file
            // are not seen by this loader.
            if (_CashedBundleInfoList == null)
            {
                _CashedBundleInfoList = BundleInfoListLoader.LoadFromLocalFile(true);
            }

            BundleInfo result;
            // An unknown name leaves result at its default, which Load treats as "bundle not
            // found".
            _CashedBundleInfoList.TryGetValue(bundleName, out result);

            return result;
        }
        

        #region interface IBundleDownloadEvent

        public void OnStartDownloadTask(BundleDownloadInfo[] downloadList)
        {
        }

        public void OnDownloading(BundleDownloadInfo info, float progress)
        {
        }

        /// <summary>
        /// Download errors are only reported; the onRetry callback is not invoked here.
        /// </summary>
        public void OnDownloadingError(BundleDownloadInfo info, string error, Action onRetry)
        {
            eventReceiver.OnAssetLoadError(string.Format("[AssetBundleManager] : Bundle Download Failed\n\t=>Error : {0}", error));
        }
        
        public void OnLoadingAssetError(BundleDownloadInfo info, string error)
        {
            eventReceiver.OnAssetLoadError(string.Format("[AssetBundleManager] : LoadObject Failed( Asset Load Error )\n\t=>Error : {0}", error));
        }
        
        /// <summary>
        /// Every completed task is expected to carry the assetLoadInfo set in add_download.
        /// </summary>
        public void OnDownloadTaskComplete(BundleDownloadInfo info)
        {
            //완료 통보
            if (info.assetLoadInfo.IsDependencyBundle)
            {
                eventReceiver.OnAssetDependencyLoadComplete(info.assetLoadInfo);
            }
            else
            {
                eventReceiver.OnAssetLoadComplete(info.assetLoadInfo);
            }
        }

        public void OnAllDownloadTaskComplete()
        {
        }

        #endregion
    }
}
