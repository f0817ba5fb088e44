namespace UnityLibrary.AssetBundle
{
    /// <summary>
    /// The kind of an asset listed in a bundle.
    /// </summary>
    public enum AssetType
    {
        Object,
        GameObject,
        TextAsset,
        Texture,
        Material,
        AudioClip,
    }
}
