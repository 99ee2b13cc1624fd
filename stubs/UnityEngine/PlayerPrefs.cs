// Stand-in for UnityEngine's PlayerPrefs (engine stand-in: kept in <EngineHost.DataFolder>/PlayerPrefs.json, written on every change).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Folder;

        static string FilePath
        {
            get { return Path.Combine(EngineHost.DataFolder, "PlayerPrefs.json"); }
        }

        // Loaded on first use, and again when EngineHost.DataFolder changes.
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null && s_Folder == EngineHost.DataFolder)
                {
                    return s_Values;
                }
                s_Folder = EngineHost.DataFolder;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                    {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            int i;
                            if (p.Value.ValueKind == JsonValueKind.String)
                            {
                                s_Values[p.Name] = p.Value.GetString();
                            }
                            else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out i))
                            {
                                s_Values[p.Name] = i;
                            }
                            else if (p.Value.ValueKind == JsonValueKind.Number)
                            {
                                s_Values[p.Name] = p.Value.GetSingle();
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            Directory.CreateDirectory(EngineHost.DataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Every change writes the file at once, unlike Unity, which keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        // A whole-number float reads back from the file as an int; it is still the float.
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            if (!Values.TryGetValue(key, out v))
            {
                return defaultValue;
            }
            return v is float ? (float)v : v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // For EngineHost.Reset: forget what is in memory; the file stays.
        internal static void Forget()
        {
            s_Values = null;
            s_Folder = null;
        }
    }
}
