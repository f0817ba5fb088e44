/*
 * Builds table row objects from a row's cells (header name to text) by reflection, and reads back
 * the values of their key-marked fields. Convert gets the target type's public instance fields
 * through GetFields, which fills a per-type map once and caches it under a lock. Convert then sets
 * each field whose name matches a column header, handing non-empty text to ParseValue. ParseValue
 * splits array cells and parses each element recursively, and turns scalars into strings,
 * case-insensitive enums, bools or any IConvertible type under the invariant culture.
 * GetKeyVariable walks the type chain itself so that key order stays the same for base and derived
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ExcelData
{
    /// <summary>
    /// Fills a row object from its cells by field name, and reads its key fields.
    /// Array cells hold their elements separated by ',' (string[] by '|', since its elements are
    /// comma lists themselves). An empty cell gives "", an empty array or the type's default.
    /// </summary>
    public static class Reflection
    {
        /// <summary>
        /// Per-type map from field name to FieldInfo, filled on first use and shared by every
        /// Convert call, hence the lock in GetFields.
        /// </summary>
        static Dictionary<Type, Dictionary<string, FieldInfo>> _FieldCache = new Dictionary<Type, Dictionary<string, FieldInfo>>();

        /// <summary>
        /// Fields with no matching column keep the value new T() gave them, and columns that name
        /// no public field are ignored.
        /// </summary>
        public static T Convert<T>(Dictionary<string, string> columns) where T : class, new()
        {
            T result = new T();
            Dictionary<string, FieldInfo> fields = GetFields(typeof(T));

            foreach (KeyValuePair<string, string> column in columns)
            {
                FieldInfo field;
                if (fields.TryGetValue(column.Key, out field) == false)
                {
                    continue;
                }
                // An empty cell sets only string and array fields; any other field keeps its value
                // from new T(), so an empty int cell reads as 0.
                if (string.IsNullOrEmpty(column.Value))
                {
                    if (field.FieldType == typeof(string))
                        field.SetValue(result, string.Empty);
                    else if (field.FieldType.IsArray)
                        field.SetValue(result, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                    continue;
                }
                // The field name is passed down only so that a parse error can say which column
                // failed.
                field.SetValue(result, ParseValue(field.FieldType, column.Value, field.Name));
            }
            return result;
        }

        /// <summary>
        /// Values of the fields carrying keyAttributeType, base class first, in declaration order,
        /// each boxed in its own field type.
        /// </summary>
        public static object[] GetKeyVariable(object row, Type keyAttributeType)
        {
            List<object> keys = new List<object>();
            List<Type> chain = new List<Type>();
            for (Type type = row.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                // Inserting at the front while walking up through BaseType leaves the base class
                // first and the row's own type last.
                chain.Insert(0, type);
            }

            foreach (Type type in chain)
            {
                FieldInfo[] declared = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                // GetFields returns fields in no guaranteed order; sorting by metadata token
                // restores declaration order within one type.
                foreach (FieldInfo field in declared.OrderBy(f => f.MetadataToken))
                {
                    if (field.IsDefined(keyAttributeType, false))
                    {
                        keys.Add(field.GetValue(row));
                    }
                }
            }
            return keys.ToArray();
        }

        static Dictionary<string, FieldInfo> GetFields(Type type)
        {
            lock (_FieldCache)
            {
                Dictionary<string, FieldInfo> fields;
                if (_FieldCache.TryGetValue(type, out fields) == false)
                {
                    fields = new Dictionary<string, FieldInfo>();
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        // Indexer assignment rather than Add, so a base field hidden by a
                        // same-named derived field does not throw.
                        fields[field.Name] = field;
                    }
                    _FieldCache.Add(type, fields);
                }
                return fields;
            }
        }

        static object ParseValue(Type type, string text, string fieldName)
        {
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                // string[] elements are split on '|' because each element may itself contain
                // commas: "a,b|c" gives {"a,b", "c"}.
                string[] parts = text.Split(elementType == typeof(string) ? '|' : ',');
                Array array = Array.CreateInstance(elementType, parts.Length);
                for (int i = 0; i < parts.Length; ++i)
                {
                    // String elements keep their spaces; every other element is trimmed before it
                    // is parsed.
                    string part = elementType == typeof(string) ? parts[i] : parts[i].Trim();
                    // An empty element gets the element type's default, so int[] from "1, 2,,3"
                    // gives {1, 2, 0, 3}.
                    array.SetValue(part.Length == 0 ? Activator.CreateInstance(elementType) : ParseValue(elementType, part, fieldName), i);
                }
                return array;
            }

            try
            {
                if (type == typeof(string))
                    return text;
                if (type.IsEnum)
                    return Enum.Parse(type, text.Trim(), true);
                // "1" gives true and "0" gives false without calling bool.Parse; other text must
                // read "true" or "false" in any case, or the parse throws.
                if (type == typeof(bool))
                    return text.Trim() == "1" || (text.Trim() != "0" && bool.Parse(text.Trim()));
                // The invariant culture makes "1.5" parse with a dot whatever the device locale
                // is.
                return System.Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // Rethrows as a FormatException carrying the field, the raw text and the target
                // type, and keeps the original as its inner exception.
                throw new FormatException(string.Format("[Reflection] {0} : \"{1}\" is not a {2}", fieldName, text, type.Name), e);
            }
        }
    }
}
