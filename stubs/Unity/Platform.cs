// Stand-in for Unity's platform services (UnityEngine): Time, Debug, Application, Screen, PlayerPrefs (kept in a
// file under Application.persistentDataPath) and JsonUtility (on System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Each frame lasts a fixed 0.02 seconds scaled by timeScale, so Time.time grows by that
        /// much per Advance, unlike Unity, where deltaTime follows the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; now += deltaTime; }
        internal static void Reset() { now = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        /// <summary>A setting: false, as in a release build.</summary>
        public static bool isDebugBuild { get; set; }
        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            Engine.Logs.Add(text);
            Console.WriteLine(text);
        }
        /// <summary>
        /// The message is logged exactly like Log, unlike Unity, which marks it as an error.
        /// </summary>
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static string identifier { get; set; } = "com.game";
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
        public static string temporaryCachePath { get; set; } = Path.Combine(Path.GetTempPath(), identifier);

        /// <summary>The language of the current UI culture, by its English name.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name == "zh-TW" || culture.Name == "zh-HK") return SystemLanguage.ChineseTraditional;
                string english = culture.TwoLetterISOLanguageName == "iv" ? "" : new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName.Split(' ')[0];
                return Enum.TryParse(english, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
            }
        }
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        private static Store store;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static Store Data => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        internal static void Reload() => store = null;

        /// <summary>
        /// Each Set writes the whole store to the file at once, unlike Unity, which keeps changes
        /// in memory until Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; Save(); }
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            Data.strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    /// <summary>Public and [SerializeField] fields of [Serializable] types, enums as numbers, as Unity writes them.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false) =>
            ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => FromNode(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Object).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        private static JsonNode ToNode(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case IConvertible c: return JsonValue.Create(c.ToDouble(CultureInfo.InvariantCulture));
                case IList list:
                    var array = new JsonArray();
                    foreach (object item in list) array.Add(ToNode(item));
                    return array;
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType())) obj[f.Name] = ToNode(f.GetValue(value));
            return obj;
        }

        private static object FromNode(JsonNode node, Type type, object existing)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(node.GetValue<double>()));
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
            if (node is JsonArray items)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (type.IsArray) list[i] = FromNode(items[i], element, null);
                    else list.Add(FromNode(items[i], element, null));
                return list;
            }
            object obj = existing ?? Activator.CreateInstance(type, true);
            foreach (FieldInfo f in Fields(type))
                if (((JsonObject)node).TryGetPropertyValue(f.Name, out JsonNode child))
                    f.SetValue(obj, FromNode(child, f.FieldType, null));
            return obj;
        }
    }
}
