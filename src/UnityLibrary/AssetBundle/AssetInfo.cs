/*
 * Serializable record pairing an asset name with an AssetType value; the parameterless constructor
 * leaves Name empty, the other sets both fields.
 */
using UnityEngine;

namespace UnityLibrary.AssetBundle
{
    [System.Serializable]
    public class AssetInfo
    {
        public AssetType	AssetType;
        public string		Name = string.Empty;

        public AssetInfo()
        {
        }

        public AssetInfo(string Name, AssetType AssetType)
        {
            this.Name	= Name;
            this.AssetType	= AssetType;
        }
    }
}
