// Stand-in for the Game Data Editor runtime (GameDataEditor): reads the data file from Resources
// into records by key (file order kept) and keeps the values the game saves in PlayerPrefs.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary = new Dictionary<string, object>();
        static readonly List<string> order = new List<string>();
        const string Prefix = "GDE_";

        // The file is a JSON object of records: { "<key>": { "_gdeSchema": "Car", "field": value, ... } }.
        public static bool Init(string dataFileName)
        {
            TextAsset file = Resources.Load<TextAsset>(dataFileName);
            if (file == null) return false;
            DataDictionary = new Dictionary<string, object>();
            order.Clear();
            using (JsonDocument doc = JsonDocument.Parse(file.text))
                foreach (JsonProperty record in doc.RootElement.EnumerateObject())
                {
                    order.Add(record.Name);
                    DataDictionary[record.Name] = Read(record.Value);
                }
            return true;
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                    return list;
                case JsonValueKind.Number:
                    int i;
                    return e.TryGetInt32(out i) ? (object)i : e.GetSingle();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.String: return e.GetString();
                default: return null;
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = order.FindAll(k => DataDictionary[k] is Dictionary<string, object> r
                && r.TryGetValue("_gdeSchema", out object s) && (s as string) == schema);
            return keys.Count > 0;
        }

        public static int GetInt(string key, int defVal) { return PlayerPrefs.GetInt(Prefix + key, defVal); }
        public static void SetInt(string key, int val) { PlayerPrefs.SetInt(Prefix + key, val); }
        public static float GetFloat(string key, float defVal) { return PlayerPrefs.GetFloat(Prefix + key, defVal); }
        public static void SetFloat(string key, float val) { PlayerPrefs.SetFloat(Prefix + key, val); }
        public static string GetString(string key, string defVal) { return PlayerPrefs.GetString(Prefix + key, defVal); }
        public static void SetString(string key, string val) { PlayerPrefs.SetString(Prefix + key, val); }
        public static bool GetBool(string key, bool defVal) { return PlayerPrefs.GetInt(Prefix + key, defVal ? 1 : 0) != 0; }
        public static void SetBool(string key, bool val) { PlayerPrefs.SetInt(Prefix + key, val ? 1 : 0); }
    }

    // Base of the generated data classes: one object per record.
    public abstract class IGDEData
    {
        public string Key;
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }

    public static class GDEExtensions
    {
        // Builds a data object from the record of that key (which then reads its saved values).
        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T data)
            where T : IGDEData, new()
        {
            data = null;
            TValue value;
            Dictionary<string, object> record = dict.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
            if (record == null) return false;
            data = new T();
            data.Key = key.ToString();
            data.LoadFromDict(data.Key, record);
            return true;
        }
    }
}

namespace GameDataEditor.DesignPatterns
{
    // The scripts import this namespace; nothing in it is called.
    internal static class NamespaceMarker { }
}
