namespace UnityLibrary.AssetBundle
{
    /// <summary>
    /// What the asset loader reports back to its owner (AssetBundleManager).
    /// </summary>
    public interface IAssetLoadEvent
    {
        void OnAssetLoadComplete(AssetLoadInfo info);
        void OnAssetDependencyLoadComplete(AssetLoadInfo info);
        void OnAssetLoadError(string errorMsg);
    }
}
