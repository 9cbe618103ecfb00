// Working replacement of the Game Data Editor runtime plug-in (GameDataEditor): the TryGet* reads
// of a record's default dictionary. A missing or unreadable entry still sets the out value (to the
// type's default) and returns false.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEExtensionMethods
    {
        static bool TryGetValue(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && key != null && dict.TryGetValue(key, out value) && value != null;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            object o;
            value = false;
            if (!TryGetValue(dict, key, out o)) return false;
            try { value = Convert.ToBoolean(o, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object o;
            value = 0;
            if (!TryGetValue(dict, key, out o)) return false;
            try { value = Convert.ToInt32(o, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object o;
            value = 0f;
            if (!TryGetValue(dict, key, out o)) return false;
            try { value = Convert.ToSingle(o, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            object o;
            value = null;
            if (!TryGetValue(dict, key, out o)) return false;
            value = Convert.ToString(o, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Reads a list of [x, y, z] entries. Each read hands out a new list, so changing it leaves
        /// the dictionary as it was.
        /// </summary>
        public static bool TryGetVector3List(this Dictionary<string, object> dict, string key, out List<Vector3> value)
        {
            object o;
            value = null;
            if (!TryGetValue(dict, key, out o)) return false;
            var raw = o as List<object>;
            if (raw == null) return false;
            value = new List<Vector3>();
            foreach (var item in raw)
            {
                var c = item as List<object>;
                if (c == null || c.Count < 3) continue;
                value.Add(new Vector3(Convert.ToSingle(c[0], CultureInfo.InvariantCulture),
                    Convert.ToSingle(c[1], CultureInfo.InvariantCulture), Convert.ToSingle(c[2], CultureInfo.InvariantCulture)));
            }
            return true;
        }

        /// <summary>
        /// Builds the record stored under key: the entry is the record itself (in DataDictionary)
        /// or the data key of a record. No record gives null.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            object o;
            value = null;
            if (!TryGetValue(dict, key, out o)) return false;
            string dataKey = key;
            var record = o as Dictionary<string, object>;
            if (record == null && o is string)
            {
                dataKey = (string)o;
                GDEDataManager.Get(dataKey, out record);
            }
            if (record == null) return false;
            value = new T();
            value.LoadFromDict(dataKey, record);
            return true;
        }

        /// <summary>
        /// Reads a list of data keys and builds each record; keys with no record are skipped.
        /// </summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            object o;
            value = new List<T>();
            if (!TryGetValue(dict, key, out o)) return false;
            var keys = o as List<object>;
            if (keys == null) return false;
            foreach (var k in keys)
            {
                T item;
                if (GDEDataManager.DataDictionary.TryGetCustom(k as string, out item)) value.Add(item);
            }
            return true;
        }
    }
}
