/*
 * Describes one pending asset request: which downloaded bundle it targets, which asset to take
 * from it, whether the bundle is loaded only as a dependency, and the callback that receives the
 * loaded object. BundleName and Version are read from the wrapped BundleDownloadInfo on each
 * access rather than stored.
 */
using System;

using UnityEngine;

using Utility;

namespace UnityLibrary.AssetBundle
{
    public class AssetLoadInfo
    {
        private BundleDownloadInfo downloadInfo;
        private bool isDependencyBundle; // dependency
        private string assetLoadName;
        /// <summary>
        /// Public, so the callback can be replaced or cleared after construction.
        /// </summary>
        public Action<UnityEngine.Object> onAssetLoadComplete;

        private AssetLoadInfo()
        {

        }

        public AssetLoadInfo(bool isDependencyBundle, BundleDownloadInfo downloadInfo, string assetName, Action<UnityEngine.Object> onAssetLoadComplete)
        {
            this.downloadInfo = downloadInfo;

            this.assetLoadName = assetName;
            this.onAssetLoadComplete = onAssetLoadComplete;
            this.isDependencyBundle = isDependencyBundle;
        }

        public string BundleName
        {
            get
            {
                return downloadInfo.FilePath;
            }
        }

        public string AssetName
        {
            get
            {
                return assetLoadName;
            }
        }

        public int Version
        {
            get
            {
                return downloadInfo.Version;
            }
        }

        public bool IsDependencyBundle
        {
            get
            {
                return isDependencyBundle;
            }
        }

        public BundleDownloadInfo DownloadInfo
        {
            get
            {
                return downloadInfo;
            }
        }
    }
}
