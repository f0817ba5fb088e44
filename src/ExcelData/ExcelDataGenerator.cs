/*
 * Loads CSV tables, optionally compressed, into keyed lookup containers. CsvDataContainer turns
 * bytes or a file into UTF-8 text, parses it into rows, and then calls the abstract BuidData with
 * the attribute type given as KeyType. CsvOneKeyDataContainer implements BuidData by converting
 * each row to a T and indexing it by the one field that carries that attribute. PrimaryKey and
 * SecondaryKey are field marker attributes that can serve as KeyType. TwoKey and TwoKeyComparer
 * provide a composite key of two values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExcelData
{
    [AttributeUsageAttribute(AttributeTargets.Field)]
    public class PrimaryKey : System.Attribute
    {
        public PrimaryKey()
        {
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Field)]
    public class SecondaryKey : System.Attribute
    {
        public SecondaryKey()
        {
        }
    }

    /// <summary>
    /// T must be a reference type with a parameterless constructor, and KeyType names the attribute
    /// that marks a row's key field.
    /// </summary>
    public abstract class CsvDataContainer<T, KeyType>
                where T : class, new()
                where KeyType : System.Attribute
    {
        protected string text = string.Empty;
        protected List<CsvLineValue> csvData = null;

        public CsvDataContainer()
        {
        }

        /// <summary>
        /// Parsing and indexing happen inside this constructor, so the container is filled once it
        /// returns.
        /// </summary>
        public CsvDataContainer(byte[] bytes, bool zip)
        {
            Load(bytes, zip);
        }

        /// <summary>
        /// Reads the whole file into memory before handing it to Load; the stream is closed after
        /// Load finishes.
        /// </summary>
        public CsvDataContainer(string filePath, bool zip)
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(filePath))
            {
                byte[] bytes = new byte[fs.Length];

                fs.Read(bytes, 0, (int)fs.Length);

                Load(bytes, zip);
            }
        }
        /// <summary>
        /// With zip true, SharpZip decompresses the bytes before UTF-8 decoding. With zip false and
        /// null bytes, text stays empty and CsvParser receives that empty string. Because this runs
        /// from the base constructor, the derived BuidData executes before any derived constructor
        /// body.
        /// </summary>
        void Load(byte[] bytes, bool zip)
        {
            if (zip)
            {
                using (System.IO.MemoryStream input = new System.IO.MemoryStream(bytes))
                {
                    using (System.IO.MemoryStream output = new System.IO.MemoryStream())
                    {
                        SharpZip.DeCompression(input, output);
                        var byteArr = output.ToArray();
                        text = Encoding.UTF8.GetString(byteArr);
                    }
                }
            }
            else if (bytes != null)
            {
                text = Encoding.UTF8.GetString(bytes);
            }

            csvData = CsvParser.LoadFromTextAsset(text);

            BuidData(typeof(KeyType));
        }

        public abstract void BuidData(Type keyAttributeType);

        public abstract T Find(System.Object key);

        public abstract T Find(System.Object key,bool log);

        public abstract void Add(System.Object key, T data);

        public abstract void Erase(System.Object key);

        public abstract bool ContainsKey(System.Object key);

        public abstract System.Collections.IDictionaryEnumerator GetEnumerator();
        public abstract int Count();

        public abstract void Clear();

        /// <summary>
        /// Writes every parsed cell as "[ name | value ]", one CSV row per output line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (CsvLineValue line in csvData)
            {
                foreach (CsvValue value in line.valueList)
                {
                    result.Append(string.Format("[ {0} | {1} ]", value._name, value._value));
                }
                result.Append("\n");
            }
            return result.ToString();
        }
    }

    public class CsvOneKeyDataContainer<T, KeyType> : CsvDataContainer<T, KeyType>
                where T : class, new()
                where KeyType : System.Attribute
    {
        /// <summary>
        /// C# runs this initializer before the base constructor, so it exists when BuidData is
        /// called from there. Keys are the boxed key-field values, so lookups need the same runtime
        /// type: a boxed int 5 does not equal a boxed long 5.
        /// </summary>
        protected Dictionary<object, T> _datas = new Dictionary<object, T>();

        public CsvOneKeyDataContainer()
            : base()
        {
        }
        public CsvOneKeyDataContainer(byte[] bytes, bool zip) : base(bytes, zip)
        {
        }

        public CsvOneKeyDataContainer(string filePath, bool zip) : base(filePath, zip)
        {
        }


        /// <summary>
        /// Builds one T per CSV row and throws on the first row that has no usable key. Rows added
        /// before that row stay in the dictionary.
        /// </summary>
        public override void BuidData(Type keyAttributeType)
        {
            if (csvData == null)
            {
                throw new System.Exception(string.Format("[CsvOneKeyDataContainer] BuildData() BuildData Error csvData is null ( text={0} )",
                    text));
            }

            for (int i = 0, message_count = csvData.Count; i < message_count; ++i)
            {
                Dictionary<string, string> columns = new Dictionary<string, string>();
                foreach (CsvValue element in csvData[i].valueList)
                {
                    // Dictionary.Add throws if a row repeats a column name.
                    columns.Add(element._name, element._value);
                }

                T message = Reflection.Convert<T>(columns);

                System.Object[] objectKeyA = Reflection.GetKeyVariable(message, keyAttributeType);
                // Exactly one field of T must carry the key attribute; none or several is
                // rejected.
                if (objectKeyA.Length != 1)
                {
                    throw new System.Exception(string.Format("[CsvOneKeyDataContainer] BuildData() BuildData Error [[[KeyValue Attribute]]] not founded ( path={0} )",
                        text));
                }

                if (objectKeyA[0] == null)
                {
                    throw new System.Exception(string.Format("[CsvOneKeyDataContainer] key value is null", objectKeyA[0]));
                }

                // A duplicate key aborts the build instead of overwriting the earlier row.
                if (_datas.ContainsKey(objectKeyA[0]))
                {
                    throw new System.Exception(string.Format("[CsvOneKeyDataContainer] key aleady exist {0}", objectKeyA[0]));
                }

                _datas.Add(objectKeyA[0], message);
            }
        }

        public override T Find(object key)
        {
            return Find(key, true);
        }

        /// <summary>
        /// Returns null, the default for the class T, when the key is absent. It logs an error
        /// unless log is false, and the one-argument overload always logs.
        /// </summary>
        public override T Find(System.Object key, bool log = true)
        {
            T data;

            if (_datas.TryGetValue(key, out data) == false && log == true)
            {
                UnityEngine.Debug.LogError(string.Format("엑셀데이터 오류 : {0} 테이블 ID {1} 데이터가 없습니다.", typeof(T).Name, key.ToString()));
            }

            return data;
        }

        public override void Add(System.Object key, T data)
        {
            _datas.Add(key, data);
        }

        public override void Erase(System.Object key)
        {
            _datas.Remove(key);
        }

        public override bool ContainsKey(System.Object key)
        {
            return _datas.ContainsKey(key);
        }

        /// <summary>
        /// Yields DictionaryEntry items holding the key object and the row.
        /// </summary>
        public override System.Collections.IDictionaryEnumerator GetEnumerator()
        {
            return ((System.Collections.IDictionary)_datas).GetEnumerator();
        }

        public override int Count()
        {
            return _datas.Count();
        }

        public override void Clear()
        {
            _datas.Clear();
        }
    }

    /// <summary>
    /// Both parts must be non-null, since ToString and TwoKeyComparer call methods on them.
    /// </summary>
    public struct TwoKey
    {
        private object key1;
        private object key2;

        public TwoKey(object key1, object key2)
        {
            this.key1 = key1;
            this.key2 = key2;
        }

        public object Key1 { get { return key1; } }
        public object Key2 { get { return key2; } }

        public override string ToString()
        {
            return key1.ToString() + "," + key2.ToString();
        }
    }

    public class TwoKeyComparer : IEqualityComparer<TwoKey>
    {
        public TwoKeyComparer()
        {
        }

        public bool Equals(TwoKey key1, TwoKey key2)
        {
            if (key1.Key1.Equals(key2.Key1) &&
                key1.Key2.Equals(key2.Key2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hashes the concatenated text of both parts, so (12, 3) and (1, 23) share the hash "123".
        /// Equals still tells them apart.
        /// </summary>
        public int GetHashCode(TwoKey key)
        {
            string addString = string.Empty + key.Key1 + key.Key2;

            return addString.GetHashCode();
        }
    }


}
