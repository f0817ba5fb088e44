using System;

namespace UnityLibrary.AssetBundle
{
    /// <summary>
    /// What a bundle downloader reports back to the loader or the patcher.
    /// </summary>
    public interface IBundleDownloadEvent
    {
        void OnStartDownloadTask(BundleDownloadInfo[] downloadList);
        void OnDownloading(BundleDownloadInfo info, float progress);
        void OnDownloadingError(BundleDownloadInfo info, string error, Action onRetry);
        void OnLoadingAssetError(BundleDownloadInfo info, string error);
        void OnDownloadTaskComplete(BundleDownloadInfo info);
        void OnAllDownloadTaskComplete();
    }
}
