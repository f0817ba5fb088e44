/*
 * Downloads bundles one at a time from a base URL through Unity's WWW cache, running each download
 * as a coroutine on the MonoBehaviour it was given and reporting progress, errors and completion
 * to an IBundleDownloadEvent receiver. AddTask queues work, and StartDownload announces the queue
 * and pops the first task. Every finished, skipped or failed-to-load task pops the next one until
 * the queue is empty, which fires OnAllDownloadTaskComplete. A download error instead waits until
 * the receiver runs the retry action it was handed, and StopDownLoad marks a task canceled so it
 * is skipped when dequeued, or aborts it if it is the one running.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Utility;

namespace UnityLibrary.AssetBundle
{

    public class WWWBundleDownloader : IBundleDownloader
    {
        string baseURL = string.Empty;
        Queue<BundleDownloadInfo> taskQueue = new Queue<BundleDownloadInfo>();

        IBundleDownloadEvent eventReceiver;
        MonoBehaviour manager;

        /// <summary>
        /// Held weakly; CurrentTask reads null if nothing was started, the task was stopped, or the
        /// object has been collected.
        /// </summary>
        WeakReference curTask;
        protected override BundleDownloadInfo CurrentTask
        {
            get
            {
                return null == curTask ? null : curTask.Target as BundleDownloadInfo;
            }
        }

        /// <summary>
        /// True from the moment a task is handed to a coroutine until the next pop; while it is
        /// set, StartDownload does nothing.
        /// </summary>
        bool _IsDownloading = false;

        private WWWBundleDownloader()
        {
        }

        public WWWBundleDownloader(string baseURL, MonoBehaviour manager, IBundleDownloadEvent eventReceiver)
        {
            this.eventReceiver = eventReceiver;
            this.manager = manager;
            this.baseURL = baseURL;
        }

        public override BundleDownloadInfo AddTask(BundleInfo info)
        {
            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[BundleDownloader] => AddTask\n\t=> Name : {0}, Version : {1}\n", info.FilePath, info.Version));
            }

            // A fresh BundleDownloadInfo is made per call, so a retried bundle gets a new task in
            // CREATED state.
            var downloadInfo = new BundleDownloadInfo(baseURL, info);
            taskQueue.Enqueue(downloadInfo);

            return downloadInfo;
        }
        protected override void PopTaskAndDownload()
        {
            // Cleared first, so that when the queue is empty the downloader is idle and a later
            // StartDownload can run.
            _IsDownloading = false;
            if (0 == taskQueue.Count)
            {
                eventReceiver.OnAllDownloadTaskComplete();
                return;
            }

            var info = taskQueue.Dequeue();
            if (null == info)
            {
                return;
            }

            // Canceled tasks are skipped by recursing to the next one.
            if (BundleDownloadInfo.State.WWW_DOWNLOAD_CANCEL == info.STATE)
            {
                PopTaskAndDownload();
                return;
            }

            // Set before the coroutine starts: a bundle already held completes at once and starts
            // the next task, which must stay the current one.
            _IsDownloading = true;
            curTask = new WeakReference(info);
            manager.StartCoroutine(DownloadAssetBundle(info));
        }

        public override void ClearTask()
        {
            taskQueue.Clear();
        }

        public override void StartDownload()
        {
            if (_IsDownloading)
            {
                return;
            }
            // The receiver gets a copy of the queued tasks before the first one is removed.
            eventReceiver.OnStartDownloadTask(taskQueue.ToArray());
            PopTaskAndDownload();
        }

        public override void StopDownLoad(BundleDownloadInfo info)
        {
            info.SetState(BundleDownloadInfo.State.WWW_DOWNLOAD_CANCEL);
            // A queued task is only marked and then skipped by PopTaskAndDownload; the running one
            // also loses its WWW, which its loop, if still waiting, sees as null on the next frame
            // and cancels.
            if (CurrentTask == info)
            {
                CurrentTask.DisposeWWW();
                curTask = null;
            }
        }

        IEnumerator DownloadAssetBundle(BundleDownloadInfo downLoadInfo)
        {
            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[BundleDownloader] => DownloadAssetBundle - Start \n{0} \n", downLoadInfo.ToString()));
            }

            // A bundle already loaded by AssetBundleManager is reused without downloading and
            // completes at once.
            AssetBundleContainer con = SingletonNew<AssetBundleManager>.Instance.getAssetBundleFromContainer(downLoadInfo.GetBundleInfo().FilePath);
            if (con != null)
            {
                downLoadInfo.thisAssetBundle = con.ThisAssetBundle;
                OnCompleteTask(downLoadInfo);
                yield break;
            }


            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[BundleDownloader] => DownloadAssetBundle - CACHING_READY \n{0} \n", downLoadInfo.ToString()));
            }

            // Do caching Ready
            downLoadInfo.SetState(BundleDownloadInfo.State.CACHING_READY);
            // Polls once per frame until Unity's cache system can be used.
            while (!Caching.ready)
            {
                yield return null;
            }

            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[BundleDownloader] => DownloadAssetBundle - LoadFromCacheOrDownload \n{0} \n", downLoadInfo.ToString()));
            }
            

            // Do load or download AssetBundle       
            downLoadInfo.SetState(BundleDownloadInfo.State.WWW_DOWNLOAD);

            string url = baseURL + downLoadInfo.ExportFileName;

            // LoadFromCacheOrDownload uses Version as the cache version, so a bundle whose Version
            // did not change is read from the local cache instead of the network.
            using (downLoadInfo.www = WWW.LoadFromCacheOrDownload(url, downLoadInfo.Version))
            {
                while (true)
                {
                    // A null www means StopDownLoad disposed it; this is checked first on every
                    // frame.
                    if (null == downLoadInfo.www)
                    {
                        CancelDownload(downLoadInfo);
                        yield break;
                    }
                    if (null != downLoadInfo.www.error)
                    {
                        OnDownloadError(downLoadInfo, downLoadInfo.www.error);
                        yield break;
                    }

                    // A finished request with no bundle counts as a download error, so it is
                    // offered for retry like a network failure.
                    if (downLoadInfo.www.isDone && null == downLoadInfo.www.assetBundle)
                    {
                        OnDownloadError(downLoadInfo, "Data is Empty");
                        yield break;
                    }

                    if (downLoadInfo.www.isDone)
                    {
                        break;
                    }

                    // Wait for finishing Download
                    eventReceiver.OnDownloading(downLoadInfo, downLoadInfo.www.progress);
                    // Yields one frame between progress reports.
                    yield return 0;
                }

                if (GameApplication.LogAssetBundle)
                {
                    Debug.Log(string.Format("[BundleDownloader] => DownloadAssetBundle - LoadFromCacheOrDownload 2\n{0} \n", downLoadInfo.ToString()));
                }

                downLoadInfo.SetState(BundleDownloadInfo.State.ASSETBUNDLE_LOAD);
                downLoadInfo.thisAssetBundle = downLoadInfo.www.assetBundle;
                                
                // Disposing the request does not unload the bundle taken from it just before.
                downLoadInfo.DisposeWWW();

                if (null != downLoadInfo.thisAssetBundle)
                {
                    OnCompleteTask(downLoadInfo);
                }
                else
                {
                    OnAssetloadError(downLoadInfo, "thisAssetBundle is null " + url);
                }
            }
        }

        void OnCompleteTask(BundleDownloadInfo info)
        {
            info.SetState(BundleDownloadInfo.State.ASSETBUNDLE_LOAD_COMPLETTE);
            if (GameApplication.LogAssetBundle)
            {
                Debug.Log(string.Format("[BundleDownloader] => OnLoadOrDownloadComplete\n{0} \n", info.ToString()));
            }

            eventReceiver.OnDownloadTaskComplete(info);
            // Called synchronously, so a run of bundles that are already loaded completes in one
            // nested call chain.
            PopTaskAndDownload();
        }

        void OnDownloadError(BundleDownloadInfo info, string msg)
        {
            info.SetState(BundleDownloadInfo.State.WWW_DOWNLOAD_ERROR);
            info.ErrorMsg = msg;

            Debug.LogError("[BundleDownloader] - WWW download Failed : " + info.www.error + "\n[URL]" + info.FilePath);
            // The queue does not advance here; the retry action re-queues the bundle at the back
            // as a new task and then starts the next one, so with B and C still queued a failed A
            // becomes B, C, A.
            eventReceiver.OnDownloadingError(info, msg, () =>
            {
                // Retry
                info.SetState(BundleDownloadInfo.State.NONE);
                AddTask(info.GetBundleInfo());
                PopTaskAndDownload();
            });
        }

        void OnAssetloadError(BundleDownloadInfo info, string msg)
        {
            info.SetState(BundleDownloadInfo.State.ASSETBUNDLE_LOAD_FAILED);
            info.ErrorMsg = msg;

            Debug.LogError("[BundleDownloader] - WWW download Failed : " + info.www.error + "\n[URL]" + info.FilePath);

            eventReceiver.OnLoadingAssetError(info, msg);
            // Load failures are reported without a retry, and the queue moves on at once.
            PopTaskAndDownload();
        }

        void CancelDownload(BundleDownloadInfo downLoadInfo)
        {
            downLoadInfo.SetState(BundleDownloadInfo.State.WWW_DOWNLOAD_CANCEL);
            downLoadInfo.ErrorMsg = "Canceled";
            // Moves straight to the next task; no event reports the cancel.
            PopTaskAndDownload();
        }

    }
}
