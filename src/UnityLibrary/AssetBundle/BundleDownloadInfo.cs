/*
 * Tracks one bundle download: the BundleInfo it is for, a State the downloader advances as work
 * proceeds, the last error text, and the WWW request and AssetBundle it produces. Name, path and
 * version come from the BundleInfo on each read, and the base URL is kept only for ToString.
 */
using System;

using UnityEngine;
using Utility;

namespace UnityLibrary.AssetBundle
{
    /// <summary>
    /// 어셋번들의 업데이트 과정의 정보를 담고있는 클래스
    /// </summary>
    public class BundleDownloadInfo
    {
        /// <summary>
        /// Explicit values start separate groups: load states from 0, WWW download states from 100,
        /// and file states from 201; members without a value count up from the one before.
        /// </summary>
        public enum State
        {
            NONE = 0,

            CREATED,

            START_DOWNLOAD,

            CACHING_READY,

            ASSETBUNDLE_LOAD,
            ASSETBUNDLE_LOAD_COMPLETTE,
            ASSETBUNDLE_LOAD_FAILED,

            ASSETBUNDLE_CREATTE_FROM_MEMORY,
            ASSETBUNDLE_CREATTE_FROM_MEMORY_FAILED,

            WWW_DOWNLOAD = 100,
            WWW_DOWNLOAD_ERROR,
            WWW_DOWNLOAD_CANCEL,


            FILE_NOT_FOUND = 201,
            FILE_OPEN_ERROR,

            FILE_FOUND,
            FILE_OPEN,
            FILE_READ_MEMORY,
        }

        private BundleInfo bundleInfo = null;
        private State m_eState = State.NONE;
        private string baseURL = string.Empty;
        /// <summary>
        /// Reads "Empty" until an error is recorded.
        /// </summary>
        private string m_strError = "Empty";

        public UnityEngine.AssetBundle thisAssetBundle = null;
        /// <summary>
        /// Set by the downloader while a request runs; DisposeWWW clears it, and the download loop
        /// reads that as a cancel.
        /// </summary>
        public WWW www = null;
        public AssetLoadInfo assetLoadInfo;

        public string FilePath
        {
            get
            {
                return bundleInfo.FilePath;
            }
        }

        public string ExportFileName
        {
            get
            {
                return bundleInfo.ExportFileName;
            }
        }

        public int Version
        {
            get
            {
                return bundleInfo.Version;
            }
        }

        public string ErrorMsg
        {
            get { return m_strError; }
            set { m_strError = value; }
        }

        public State STATE
        {
            get { return m_eState; }
        }

        public BundleInfo GetBundleInfo()
        {
            return bundleInfo;
        }

        /// <summary>
        /// WWW is IDisposable
        /// </summary>
        public void DisposeWWW()
        {
            // Nulling after Dispose is what a running download loop checks to detect a stop, and
            // it makes a second call do nothing.
            if (null != www)
            {
                www.Dispose();
                www = null;
            }
        }

        public void SetState(State s)
        {
            m_eState = s;
        }

        public override string ToString()
        {
            return string.Format(
            "\t\t- Name : {0}\n" +
            "\t\t- URL : {1}\n" +
            "\t\t- Version : {2}\n" +
            "\t\t- State : {3}\n" +
            "\t\t- Error : {4}"
            , ExportFileName, baseURL, Version, STATE, ErrorMsg);
        }

        private BundleDownloadInfo()
        {
        }
        public BundleDownloadInfo(string baseURL, BundleInfo bundleInfo)
        {
            // Every new task starts in CREATED, not NONE; the retry path is what resets a task to
            // NONE.
            SetState(State.CREATED);
            this.baseURL = baseURL;
            this.bundleInfo = bundleInfo;
        }
    }
}
