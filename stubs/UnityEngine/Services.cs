// Stands in for the Unity engine, which these machines lack: time, input, logging, the application,
// saved preferences, resources, JSON and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1;
    }

    /// <summary>
    /// Set by the host; a button or key is down for one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<int> Buttons = new HashSet<int>();
        internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => Buttons.Contains(button);

        public static bool GetKeyDown(KeyCode key) => Keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));

        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>
        /// Set by the host; by default a folder under the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(_persistentDataPath).FullName; }
            set
            {
                _persistentDataPath = value ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UnityPlayer");
                PlayerPrefs.Values = null;
            }
        }

        /// <summary>
        /// Ends the host's loop after this frame: OnApplicationQuit, then OnDestroy, on every behaviour.
        /// </summary>
        public static void Quit() => Engine.Quitting = true;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static Dictionary<string, int> Values
        {
            get { return _values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>(); }
            set { _values = value; }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public static class Resources
    {
        /// <summary>
        /// What the host registered under that path, else a TextAsset from a file under the Resources folder
        /// beside the program, matched by its name without extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.Assets.TryGetValue(path, out var asset))
                return asset as T;
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = typeof(T) != typeof(TextAsset) || !Directory.Exists(folder) ? null
                : Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>
    /// Public and [SerializeField] fields, no properties; a class with no parameterless constructor is made
    /// through its constructor.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            foreach (var property in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                info.Properties.Remove(property);
            foreach (var field in Serializer.Fields(info.Type).Where(f => !f.IsPublic))
            {
                var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }
    }

    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        yield return field;
                }
            }
        }

        /// <summary>
        /// As Unity's serializer does: a null serialized list, array or [System.Serializable] class is created empty.
        /// </summary>
        internal static void Fill(object target, int depth)
        {
            foreach (var field in Fields(target.GetType()).Where(f => depth < 4 && f.GetValue(target) == null))
            {
                var type = field.FieldType;
                var value = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsSerializable && type.IsClass && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type)
                    : null;
                if (value != null)
                {
                    field.SetValue(target, value);
                    Fill(value, depth + 1);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Acts at the end of the frame; an unregistered name is logged as an error and changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}
