// Stand-in for the Unity engine's PlayerPrefs: int, float and string values by key, kept in memory and
// written by Save() to playerprefs.json under Application.persistentDataPath, so progress survives a
// restart. Reload() (for the host and the tests) drops the values in memory and reads the file again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The stand-in's own, not Unity's: the file the values are saved in.
        public const string FileName = "playerprefs.json";

        private static readonly object sLock = new object();
        private static Dictionary<string, object> sValues;

        public static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        public static bool HasKey(string key)
        {
            lock (sLock)
            {
                return Values.ContainsKey(key);
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (sLock)
            {
                return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (sLock)
            {
                return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (sLock)
            {
                return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
            }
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
            Set(key, value ?? "");
        }

        public static void Save()
        {
            lock (sLock)
            {
                if (sValues == null) return;
                string path = FilePath;
                string temp = path + ".tmp";
                using (FileStream stream = File.Create(temp))
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    writer.WriteStartObject();
                    var keys = new List<string>(sValues.Keys);
                    keys.Sort(StringComparer.Ordinal);
                    foreach (string key in keys)
                    {
                        writer.WriteStartObject(key);
                        object v = sValues[key];
                        if (v is int i)
                        {
                            writer.WriteString("type", "int");
                            writer.WriteNumber("value", i);
                        }
                        else if (v is float f)
                        {
                            writer.WriteString("type", "float");
                            if (float.IsFinite(f)) writer.WriteNumber("value", f);
                            else writer.WriteString("value", f.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            writer.WriteString("type", "string");
                            writer.WriteString("value", (string)v);
                        }
                        writer.WriteEndObject();
                    }
                    writer.WriteEndObject();
                }
                File.Move(temp, path, true);
            }
        }

        // A setting of the stand-in, not Unity's: forgets the values in memory (unsaved changes too) and
        // reads them again from the file, as a restarted app would.
        public static void Reload()
        {
            lock (sLock)
            {
                sValues = Read();
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (sLock)
            {
                Values[key] = value;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (sValues == null) sValues = Read();
                return sValues;
            }
        }

        private static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return values;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
                {
                    JsonElement value = entry.Value.GetProperty("value");
                    switch (entry.Value.GetProperty("type").GetString())
                    {
                        case "int":
                            values[entry.Name] = value.GetInt32();
                            break;
                        case "float":
                            values[entry.Name] = value.ValueKind == JsonValueKind.String
                                ? float.Parse(value.GetString(), CultureInfo.InvariantCulture)
                                : value.GetSingle();
                            break;
                        default:
                            values[entry.Name] = value.GetString();
                            break;
                    }
                }
            }
            return values;
        }
    }
}
