// Working replacement of the Game Data Editor runtime plug-in (GameDataEditor): GDEDataManager.
// Init reads the Resources text asset (a JSON object mapping each data key to its record, a record
// naming its schema in "_gdeSchema"); the defaults stay in DataDictionary, and changed fields are
// saved in PlayerPrefs under "<key>_<field>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public const string SchemaKey = "_gdeSchema";
        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        public static bool Init(string dataFileName)
        {
            TextAsset asset = Resources.Load(dataFileName) as TextAsset;
            if (asset == null)
            {
                Debug.LogError("GDEDataManager: data file not found in Resources: " + dataFileName);
                return false;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(asset.text))
                {
                    dataDictionary = ToObject(doc.RootElement) as Dictionary<string, object> ?? new Dictionary<string, object>();
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("GDEDataManager: cannot read " + dataFileName + ": " + e.Message);
                return false;
            }
        }

        // Objects become Dictionary<string, object>, arrays List<object>, numbers double.
        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray()) list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        /// <summary>
        /// Keys of every record of the schema, in the data file's order.
        /// </summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = new List<string>();
            foreach (var pair in dataDictionary)
            {
                var record = pair.Value as Dictionary<string, object>;
                object s;
                if (record != null && record.TryGetValue(SchemaKey, out s) && (s as string) == schema)
                {
                    keys.Add(pair.Key);
                }
            }
            return keys.Count > 0;
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            data = null;
            if (key != null && dataDictionary.TryGetValue(key, out value))
            {
                data = value as Dictionary<string, object>;
            }
            return data != null;
        }

        /// <summary>
        /// Clears the saved value of one field, so the next load takes the default again.
        /// </summary>
        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultVal)
        {
            return PlayerPrefs.GetFloat(key, defaultVal);
        }

        public static void SetString(string key, string value)
        {
            // PlayerPrefs keeps no null, so a null string is saved as no value.
            if (value == null) PlayerPrefs.DeleteKey(key);
            else PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.GetString(key, defaultVal);
        }

        /// <summary>
        /// Saved as "x,y,z;x,y,z;...". A null list clears the saved value.
        /// </summary>
        public static void SetVector3List(string key, List<Vector3> value)
        {
            if (value == null)
            {
                PlayerPrefs.DeleteKey(key);
            }
            else
            {
                var sb = new StringBuilder();
                for (int i = 0; i < value.Count; i++)
                {
                    if (i > 0) sb.Append(';');
                    sb.Append(F(value[i].x)).Append(',').Append(F(value[i].y)).Append(',').Append(F(value[i].z));
                }
                PlayerPrefs.SetString(key, sb.ToString());
            }
        }

        /// <summary>
        /// Always a new list: the saved one, or a copy of defaultVal (null stays null).
        /// </summary>
        public static List<Vector3> GetVector3List(string key, List<Vector3> defaultVal)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal == null ? null : new List<Vector3>(defaultVal);
            }
            var list = new List<Vector3>();
            foreach (var part in PlayerPrefs.GetString(key).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var c = part.Split(',');
                if (c.Length == 3)
                {
                    list.Add(new Vector3(P(c[0]), P(c[1]), P(c[2])));
                }
            }
            return list;
        }

        static string F(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
        static float P(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
