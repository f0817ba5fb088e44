/*
 * Brings locally cached asset bundles up to date with the server. StartPatch downloads the
 * compressed bundle list from the base URL. StartDownload then compares each entry's Version with
 * the list saved on the device and queues every newer or unknown bundle on the downloader, which
 * reports back through the IBundleDownloadEvent methods that forward to the caller's callbacks.
 * Each finished bundle is written into the saved list at once, so an interrupted patch resumes
 * with only the bundles still missing, and when the queue empties the server list replaces the
 * saved one. Initialize must run before any patch that has bundles to download, since it creates
 * the downloader.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Utility;

namespace UnityLibrary.AssetBundle
{
    public class AssetBundlePatcher : Singleton<AssetBundlePatcher>, IBundleDownloadEvent
    {
        /// <summary>
        /// Created by Initialize, which hands this object to it as the MonoBehaviour that runs its
        /// coroutines.
        /// </summary>
        IBundleDownloader downloader;
        /// <summary>
        /// The list saved on the device; updated bundle by bundle as downloads finish.
        /// </summary>
        BundleInfoList oldVersionInfo;
        /// <summary>
        /// The list fetched from the server; saved over the device list once every download is
        /// done.
        /// </summary>
        BundleInfoList newVersionInfo;
        /// <summary>
        /// Set by StartPatch and cleared only in OnAllDownloadTaskComplete.
        /// </summary>
        bool _isPatchRunning;

        /// <summary>
        /// Bundles chosen for this patch; together with completeList it drives Progress.
        /// </summary>
        List<BundleInfo> downloadList = new List<BundleInfo>();
        List<BundleDownloadInfo> completeList = new List<BundleDownloadInfo>();

        Action onVersionCheckStart;
        Action<string> onErrorVersionInfoDown;
        Action<BundleDownloadInfo[]> onDownloadStart;
        Action<BundleDownloadInfo, float> onDownloading;
        Action<BundleDownloadInfo, string, Action> onDownloadingError;
        Action<BundleDownloadInfo, string> onLoadingAssetError;
        Action<BundleDownloadInfo> onDownloadComplete;
        Action onAllDownloadComplete;

        public AssetBundlePatcher()
        {
        }

        public void Initialize()
        {
            downloader = new WWWBundleDownloader(SingletonNew<AssetBundleManager>.Instance.GetBaseURL(), this, this);
        }

        public bool IsPatchRunning
        {
            get { return _isPatchRunning; }
        }

        public void StartPatch(Action<string> onErrorVersionInfoDown, Action<BundleDownloadInfo[]> onDownloadStart, Action<BundleDownloadInfo, float> onDownloading, Action<BundleDownloadInfo, string, Action> onDownloadingError, Action<BundleDownloadInfo> onDownloadComplete, Action onAllDownloadComplete)
        {
            // Stops any earlier version check and any download coroutine the downloader runs on
            // this object before starting over.
            StopAllCoroutines();
            _isPatchRunning = true;

            // Only non-null callbacks replace the stored ones, so callbacks from an earlier call
            // stay in effect when null is passed.
            if (null != onErrorVersionInfoDown)
            {
                this.onErrorVersionInfoDown = onErrorVersionInfoDown;
            }

            if (null != onDownloadStart)
            {
                this.onDownloadStart = onDownloadStart;
            }

            if (null != onDownloading)
            {
                this.onDownloading = onDownloading;
            }

            if (null != onDownloadingError)
            {
                this.onDownloadingError = onDownloadingError;
            }

            if (null != onDownloadComplete)
            {
                this.onDownloadComplete = onDownloadComplete;
            }

            if (null != onAllDownloadComplete)
            {
                this.onAllDownloadComplete = onAllDownloadComplete;
            }

            StartCoroutine(StartPatch());
        }

        /// <summary>
        /// 다운받지 못한 페지가 있는지 체크후 다운로드를 시작
        /// </summary>
        public void StartPatch(Action onAllDownloadComplete)
        {
            // Passing nulls keeps whatever other callbacks an earlier call registered.
            StartPatch(null, null, null, null, null, onAllDownloadComplete);
        }

        IEnumerator StartPatch()
        {
            if (null != onVersionCheckStart)
            {
                onVersionCheckStart();
            }

            // The list is always fetched in compressed form, under the same file name used for the
            // saved copy.
            string versionInfoURL = SingletonNew<AssetBundleManager>.Instance.GetBaseURL() + BundleInfoListLoader.LocalCompressFileName;
            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[AssetBundlePatcher] versionInfo URL = {0}\n", versionInfoURL));
            }
            WWW www = new WWW(versionInfoURL);
            yield return www;

            // Network failures and an empty body both end the patch through onErrorVersionInfoDown
            // without touching the saved list.
            if (null != www.error)
            {
                Debug.Log("[AssetBundlePatcher] www Error : " + www.error.ToString());
                if (null != onErrorVersionInfoDown)
                {
                    onErrorVersionInfoDown(www.error.ToString());
                }
                yield break;
            }

            if (string.IsNullOrEmpty(www.text))
            {
                if (GameApplication.LogAssetBundle)
                {
                    Debug.Log("[AssetBundlePatcher] Text is Null \n");
                }

                if (null != onErrorVersionInfoDown)
                {
                    onErrorVersionInfoDown("Text is Null");
                }
                yield break;
            }

            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[AssetBundlePatcher] Result = \n\t{0}\n", www.text));
            }

            try
            {
                // A body that fails to unpack throws and lands in the catch below. A body that
                // unpacks but is not valid JSON returns null instead, which StartDownload catches,
                // logs and reports through onErrorVersionInfoDown.
                var newVersionInfo = BundleInfoListLoader.LoadFromByteArray(www.bytes, true);

                if (GameApplication.LogAssetBundle)
                {
                    Debug.Log("[AssetBundlePatcher] Start Download \n");
                }

                StartDownload(newVersionInfo);
            }
            catch (Exception ex)
            {
                if (GameApplication.LogAssetBundle)
                {
                    Debug.Log("[AssetBundlePatcher] " + ex.ToString());
                }

                if (null != onErrorVersionInfoDown)
                {
                    onErrorVersionInfoDown(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Exceptions are logged and passed to onErrorVersionInfoDown.
        /// </summary>
        public void StartDownload(BundleInfoList newVersionInfo)
        {
            try
            {
                // Order matters: the saved list must be loaded before createDownloadList compares
                // against it, and the lists must be filled before startDownload reads them.
                ClearList();
                this.newVersionInfo = newVersionInfo;

                getOldVersionInfo();
                createDownloadList();
                startDownload();
            }
            catch (Exception ex)
            {
                // A missing Initialize call surfaces here as a null downloader once there is
                // something to download.
                Debug.LogException(ex);
                if (null != onErrorVersionInfoDown)
                {
                    onErrorVersionInfoDown(ex.ToString());
                }
            }
        }

        public float Progress
        {
            get
            {
                // Zero while the list is empty or nothing has finished; otherwise, for example, 3
                // finished of 4 queued gives 0.75.
                if (0 == downloadList.Count || completeList.Count == 0)
                {
                    return 0f;
                }
                return (float)completeList.Count / (float)downloadList.Count;
            }
        }

        public void ClearList()
        {
            downloadList.Clear();
            completeList.Clear();
        }

        void getOldVersionInfo()
        {
            // A missing or unreadable saved list becomes an empty one, so every bundle on the
            // server is downloaded.
            oldVersionInfo = BundleInfoListLoader.LoadFromLocalFile(true);
            if (null == oldVersionInfo)
            {
                oldVersionInfo = new BundleInfoList();
            }
        }

        void createDownloadList()
        {
            downloadList.Clear();
            completeList.Clear();

            var strLog = new System.Text.StringBuilder();
            strLog.Append("[AssetBundlePatcher] Download List => ");

            foreach (var info in newVersionInfo.bundleList.Values)
            {
                // A bundle absent from the saved list keeps ver at -1, so any new entry with
                // Version 0 or more is queued, while equal or lower versions are skipped; for
                // example, saved 3 and server 4 queues the bundle, but saved 4 and server 4 does
                // not.
                int ver = -1;
                oldVersionInfo.TryGetValueVersion(info.FilePath, out ver);
                if (info.Version > ver)
                {
                    downloadList.Add(info);

                    strLog.Append("\n\t");
                    strLog.Append(info.FilePath);
                }
            }

            if (downloadList.Count == 0)
            {
                strLog.Append("Empty");
            }
            strLog.Append("\n");

            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(strLog.ToString());
            }
        }

        void startDownload()
        {
            // With nothing to download the patch completes at once, which still saves the server
            // list over the local one.
            if (0 == downloadList.Count)
            {
                if (GameApplication.LogAssetBundle)
                {
                    Debug.Log("[AssetBundlePatcher] => No Patch List!!!\n");
                }

                OnAllDownloadTaskComplete();
                return;
            }

            // Tasks left from an earlier run are dropped so the queue holds only this patch's
            // bundles.
            downloader.ClearTask();
            foreach (var info in downloadList)
                downloader.AddTask(info);

            downloader.StartDownload();
        }

        void saveNewVersionInfoFile()
        {
            // Writes the compressed list to the same path getOldVersionInfo reads.
            BundleInfoListLoader.SaveFile(newVersionInfo, true);
        }

        #region IBundleDownloadEvent


        public void OnStartDownloadTask(BundleDownloadInfo[] downloadList)
        {
            Debug.Log("[AssetBundlePatcher] Patch Start!!! \n");
            if (null != onDownloadStart)
            {
                onDownloadStart(downloadList);
            }
        }

        public void OnDownloading(BundleDownloadInfo info, float progress)
        {
            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("{0}, {1} \n", info.ExportFileName, progress));
            }

            if (null != onDownloading)
            {
                onDownloading(info, progress);
            }
        }

        /// <summary>
        /// onRetry comes from the downloader; the queue does not move on after a download error
        /// until it is invoked.
        /// </summary>
        public void OnDownloadingError(BundleDownloadInfo info, string error, Action onRetry)
        {
            if (null != onDownloadingError)
            {
                onDownloadingError(info, error, onRetry);
            }
        }

        public void OnLoadingAssetError(BundleDownloadInfo info, string error)
        {
            if (null != onLoadingAssetError)
            {
                onLoadingAssetError(info, error);
            }
        }

        public void OnDownloadTaskComplete(BundleDownloadInfo info)
        {
            if (info != null)
            {
                // 최신 버전 정보 갱신
                oldVersionInfo.Set(info.FilePath, info.GetBundleInfo());
                // Saving after every bundle lets a later patch skip bundles that already finished,
                // even if this one is interrupted.
                BundleInfoListLoader.SaveFile(oldVersionInfo, true);

                // Unload(true) releases the loaded bundle and every object loaded from it; the
                // downloaded data stays in Unity's cache for later LoadFromCacheOrDownload calls.
                info.thisAssetBundle.Unload(true);

                // Counted before the callback, so Progress already includes this bundle when
                // onDownloadComplete runs.
                completeList.Add(info);
                if (null != onDownloadComplete)
                {
                    onDownloadComplete(info);
                }
            }
        }

        public void OnAllDownloadTaskComplete()
        {
            _isPatchRunning = false;

            Debug.Log("[AssetBundlePatcher] Patch Complete\n");
            // Bundles the server list no longer names drop out of the saved list here.
            saveNewVersionInfoFile();
            if (null != onAllDownloadComplete)
            {
                onAllDownloadComplete();
            }
        }

        #endregion
    }
}
