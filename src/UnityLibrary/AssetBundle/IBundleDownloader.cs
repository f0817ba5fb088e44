/*
 * Abstract contract for a bundle downloader: tasks are queued with AddTask, StartDownload begins
 * work, ClearTask empties the queue, and StopDownLoad cancels a single task.
 */
namespace UnityLibrary.AssetBundle
{
    public abstract class IBundleDownloader
    {
        public abstract BundleDownloadInfo AddTask(BundleInfo info);
        protected abstract void PopTaskAndDownload();
        protected abstract BundleDownloadInfo CurrentTask { get; }

        public abstract void ClearTask();
        public abstract void StartDownload();
        public abstract void StopDownLoad(BundleDownloadInfo info);
    }
}
