using System;
using System.Collections.Generic;

namespace ExcelData
{
    /// <summary>
    /// Table keyed by a TwoKey of its two key fields, in declaration order (base class first),
    /// e.g. Id+Lv or IndunId+StageId.
    /// </summary>
    public class CsvTwoKeyDataContainer<T, KeyType> : CsvDataContainer<T, KeyType>
                where T : class, new()
                where KeyType : System.Attribute
    {
        protected Dictionary<TwoKey, T> _datas = new Dictionary<TwoKey, T>(new TwoKeyComparer());

        public CsvTwoKeyDataContainer()
            : base()
        {
        }

        public CsvTwoKeyDataContainer(byte[] bytes, bool zip) : base(bytes, zip)
        {
        }

        public CsvTwoKeyDataContainer(string filePath, bool zip) : base(filePath, zip)
        {
        }

        /// <summary>
        /// Each row needs exactly two key fields, neither null, and no pair may repeat, or the
        /// whole load throws.
        /// </summary>
        public override void BuidData(Type keyAttributeType)
        {
            if (csvData == null)
            {
                throw new System.Exception(string.Format("[CsvTwoKeyDataContainer] BuildData() BuildData Error csvData is null ( text={0} )",
                    text));
            }

            for (int i = 0, message_count = csvData.Count; i < message_count; ++i)
            {
                Dictionary<string, string> columns = new Dictionary<string, string>();
                foreach (CsvValue element in csvData[i].valueList)
                {
                    columns.Add(element._name, element._value);
                }

                T message = Reflection.Convert<T>(columns);

                System.Object[] objectKeyA = Reflection.GetKeyVariable(message, keyAttributeType);
                if (objectKeyA.Length != 2)
                {
                    throw new System.Exception(string.Format("[CsvTwoKeyDataContainer] BuildData() BuildData Error [[[KeyValue Attribute]]] not founded ( type={0} )",
                        typeof(T).Name));
                }

                if (objectKeyA[0] == null || objectKeyA[1] == null)
                {
                    throw new System.Exception("[CsvTwoKeyDataContainer] key value is null");
                }

                TwoKey key = new TwoKey(objectKeyA[0], objectKeyA[1]);
                if (_datas.ContainsKey(key))
                {
                    throw new System.Exception(string.Format("[CsvTwoKeyDataContainer] key aleady exist {0}", key));
                }

                _datas.Add(key, message);
            }
        }

        /// <summary>
        /// Returns null for a missing key without logging: the level stat code probes levels that
        /// are not in the table and interpolates them.
        /// </summary>
        public override T Find(object key)
        {
            return Find(key, false);
        }

        /// <summary>
        /// Returns null for a missing key and logs an error when log is true. key must be a TwoKey.
        /// </summary>
        public override T Find(System.Object key, bool log)
        {
            T data;

            if (_datas.TryGetValue((TwoKey)key, out data) == false && log == true)
            {
                UnityEngine.Debug.LogError(string.Format("엑셀데이터 오류 : {0} 테이블 ID {1} 데이터가 없습니다.", typeof(T).Name, key.ToString()));
            }

            return data;
        }

        public override void Add(System.Object key, T data)
        {
            _datas.Add((TwoKey)key, data);
        }

        public override void Erase(System.Object key)
        {
            _datas.Remove((TwoKey)key);
        }

        public override bool ContainsKey(System.Object key)
        {
            return _datas.ContainsKey((TwoKey)key);
        }

        public override System.Collections.IDictionaryEnumerator GetEnumerator()
        {
            return ((System.Collections.IDictionary)_datas).GetEnumerator();
        }

        public override int Count()
        {
            return _datas.Count;
        }

        public override void Clear()
        {
            _datas.Clear();
        }
    }
}
