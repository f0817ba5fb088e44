/*
 * Defines the bundle catalog that is exchanged with the server and kept on the device, and reads
 * and writes it as JSON with Newtonsoft.Json, either as plain text or passed through the SharpZip
 * helpers. BundleInfo describes one bundle, BundleInfoList maps names to BundleInfo, and
 * BundleInfoListLoader moves the list between bytes, files under persistentDataPath and objects.
 * LoadFromString and LoadFromLocalFile log failures and return null; SaveFile logs write failures
 * and returns normally.
 */
using System;
using System.Collections.Generic;

namespace UnityLibrary.AssetBundle
{
    [Serializable]
    public class BundleInfo
    {
        public string FilePath = string.Empty;
        public string ExportFileName = string.Empty;
        /// <summary>
        /// -1 marks an unknown version, the same value TryGetValueVersion reports for a missing
        /// entry.
        /// </summary>
        public int Version = -1;
        public Dictionary<string, AssetInfo> AssetList = new Dictionary<string, AssetInfo>();
        public long FileSize;
        public bool Shared;
        public string Hash;
        public string DependencyBundleName = "None";

        public bool Export = true;

        /// <summary>
        /// The JsonIgnore fields are runtime-only and are never written to or read from the saved
        /// JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool VersionUp;
        [Newtonsoft.Json.JsonIgnore]
        public int OldVersion = -1;
        [Newtonsoft.Json.JsonIgnore]
        public List<UnityEngine.Object> ObjList = new List<UnityEngine.Object>();


        public BundleInfo()
        {

        }
    }
    
    [Serializable]
    public class BundleInfoList
    {
        public UnityEngine.RuntimePlatform targetPlatform;
        public long TotalFileKbyte;
        public bool Encript;
        public Dictionary<string, BundleInfo> bundleList = new Dictionary<string, BundleInfo>();

        public BundleInfoList()
        {
            // Deserialization runs this constructor first, so a JSON list without targetPlatform
            // reports the platform it was loaded on.
            targetPlatform = UnityEngine.Application.platform;
        }

        public void Clear()
        {
            bundleList.Clear();
        }

        public bool TryGetValue(string Name, out BundleInfo info)
        {
            return bundleList.TryGetValue(Name, out info);
        }

        public void Add(string Name, BundleInfo info)
        {
            // Throws if the name is already present.
            bundleList.Add(Name, info);
        }

        public void Set(string Name, BundleInfo info)
        {
            // Adds or replaces, so unlike Add it never throws for a name already present.
            if (bundleList.ContainsKey(Name))
            {
                bundleList[Name] = info;
            }
            else
            {
                bundleList.Add(Name, info);
            }
        }

        public void Remove(string Name)
        {
            bundleList.Remove(Name);
        }

        public bool TryGetValueVersion(string Name, out int verInfo)
        {
            // Set first so callers see -1 for a missing name; for example, against a bundle never
            // downloaded, any server Version of 0 or more compares as newer.
            verInfo = -1;

            BundleInfo info;
            if (false == bundleList.TryGetValue(Name, out info))
            {
                return false;
            }
            verInfo = info.Version;
            return true;
        }
    }

    public static class BundleInfoListLoader
    {
        /// <summary>
        /// LocalCompressFileName holds the compressed form; the patcher reads and writes only that
        /// one and also fetches it from the server under the same name.
        /// </summary>
        public const string LocalFileName = "BundleInfoList.ini";
        public const string LocalCompressFileName = "CBundleInfoList.ini";

        public static string LocalFilePath
        {
            get
            {
                return string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, LocalFileName);
            }
        }

        public static string LocalCompressFilePath
        {
            get
            {
                return string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, LocalCompressFileName);
            }
        }

        public static BundleInfoList LoadFromString(string jsonStr)
        {
            try
            {
                // Malformed JSON is logged and turned into null, so callers check the result
                // rather than catching.
                var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<BundleInfoList>(jsonStr);
                return ret;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
            return null;
        }

        public static BundleInfoList LoadFromByteArray(byte[] data, bool compress)
        {
            if (false == compress)
            {
                // Uncompressed input is taken as UTF-8 JSON text.
                string str = System.Text.Encoding.UTF8.GetString(data);
                return LoadFromString(str);
            }

            // Both streams are in memory and the whole decompressed output is decoded as UTF-8
            // before parsing; decompression errors are not caught here and reach the caller.
            var inputMs = new System.IO.MemoryStream(data);
            var outputMs = new System.IO.MemoryStream();

            SharpZip.DeCompression(inputMs, outputMs);
            var decryptData = outputMs.ToArray();
            string decryptStr = System.Text.Encoding.UTF8.GetString(decryptData);

            inputMs.Dispose();
            outputMs.Dispose();

            return LoadFromString(decryptStr);
        }
        public static BundleInfoList LoadFromLocalFile(bool compress)
        {
            if (compress)
            {
                return LoadFromLocalFile(LocalCompressFilePath, compress);
            }
            return LoadFromLocalFile(LocalFilePath, compress);
        }

        public static BundleInfoList LoadFromLocalFile(string filePath, bool compress)
        {
            // A missing file is logged as a plain message, not an error, and yields null.
            if (false == System.IO.File.Exists(filePath))
            {
                UnityEngine.Debug.Log(string.Format("[BundleInfoListLoader] => LoadFromLocalFile : Error path = {0}\n", filePath));
                return null;
            }

            try
            {
                if (compress)
                {
                    var inputFs = new System.IO.FileStream(filePath, System.IO.FileMode.Open);
                    var outputMs = new System.IO.MemoryStream();

                    SharpZip.DeCompression(inputFs, outputMs);
                    var decryptData = outputMs.ToArray();
                    string decryptStr = System.Text.Encoding.UTF8.GetString(decryptData);

                    inputFs.Dispose();
                    outputMs.Dispose();

                    return LoadFromString(decryptStr);
                }
                
                string encodeStr = System.IO.File.ReadAllText(filePath);
                return LoadFromString(encodeStr);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
            return null;
        }

        public static void SaveFile(BundleInfoList info, bool compress)
        {
            if (compress)
            {
                SaveFile(info, LocalCompressFilePath, compress);
            }
            else
            {
                SaveFile(info, LocalFilePath, compress);
            }
        }

        public static void SaveFile(BundleInfoList info, string strPath, bool compress)
        {
            // The directory is created outside the try, so a failure there reaches the caller
            // while write failures do not.
            string strTargetDir = System.IO.Path.GetDirectoryName(strPath);
            if (false == System.IO.Directory.Exists(strTargetDir))
            {
                System.IO.Directory.CreateDirectory(strTargetDir);
            }

            try
            {
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(info);

                if (compress)
                {
                    var outputData = new System.IO.MemoryStream();
                    SharpZip.Compression(System.Text.Encoding.UTF8.GetBytes(json), outputData);

                    var data = outputData.ToArray();
                    // WriteAllBytes replaces any existing file rather than appending.
                    System.IO.File.WriteAllBytes(strPath, data);

                }
                else
                {
                    System.IO.File.WriteAllText(strPath, json);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
            }
        }
    }
}
