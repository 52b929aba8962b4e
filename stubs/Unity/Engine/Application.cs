// Stand-in for the Unity engine (UnityEngine): the player's environment (Application, Screen, Time,
// Input, Debug), PlayerPrefs kept in one file, the editor attributes and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsEditor; }
        }

        /// <summary>The Assets folder of the build output, where the build copies Resources and StreamingAssets.</summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>UNITY_PERSISTENT_DATA when set, else a folder of this user's.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PVZOnline");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

    }

    public static class Screen
    {
        public static int width
        {
            get { return 960; }
        }

        public static int height
        {
            get { return 640; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        const float FrameTime = 1f / 30f;
        static double elapsed;

        public static float deltaTime
        {
            get { return FrameTime; }
        }

        public static float time
        {
            get { return (float)elapsed; }
        }

        static float realtime;

        /// <summary>Game time, which the stand-in runs at a fixed step; as a real clock, it rises a little at each read within a frame.</summary>
        public static float realtimeSinceStartup
        {
            get
            {
                realtime = Math.Max(MathF.BitIncrement(realtime), (float)elapsed);
                return realtime;
            }
        }

        internal static void Advance()
        {
            elapsed += FrameTime;
        }

        internal static void Reset()
        {
            elapsed = 0;
            realtime = 0;
        }
    }

    public static class Input
    {
        /// <summary>Where the host's finger is on the screen: the centre until the host moves it (a drag).</summary>
        public static Vector3 mousePosition { get; set; } = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Kept in one file, PlayerPrefs.json, under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            JsonElement value;
            return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Event)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>The Android bridge: there is no Android device here, so a call reaches no Java side.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName + ": no Android device");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(className + "." + fieldName) : null;
            return (T)value;
        }
    }
}
