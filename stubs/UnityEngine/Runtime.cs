// Stand-in for Unity's runtime services: Time, Screen, Input, KeyCode, Application, Debug, PlayerPrefs (a JSON file),
// JsonUtility, WWW, audio (nothing is heard), CanvasGroup and ParticleSystem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always 0.02 in this stub, unlike Unity, which gives the real time since the last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// Always 0.02 and the setter is ignored in this stub, unlike Unity, where setting it
        /// changes the physics step.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } set { } }
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here, unlike Unity, which reports the actual window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static KeyCode? pending;
        static KeyCode? down;
        internal static void BeginFrame() { down = pending; pending = null; }
        public static bool GetKeyDown(KeyCode key) { return down == key; }
        /// <summary>
        /// True only on the frame the key is pressed, and for one key at most, unlike Unity, where
        /// GetKey stays true every frame a key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down == key; }
    }

    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.WriteLine("[Exception] " + e); }
    }

    /// <summary>Kept in a JSON file: the path in UNITY_PLAYERPREFS, else PlayerPrefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        static JsonObject data;
        static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; } }
        static JsonObject Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(FilePath) ? (JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject()) : new JsonObject();
                return data;
            }
        }
        /// <summary>
        /// Every set writes the file at once in this stub, unlike Unity, which writes on Save or on
        /// quitting.
        /// </summary>
        static void Set(string key, JsonNode value) { Data[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, JsonValue.Create(value)); }
        public static void SetFloat(string key, float value) { Set(key, JsonValue.Create(value)); }
        public static void SetString(string key, string value) { Set(key, JsonValue.Create(value)); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            double? d = Number(key);
            return d.HasValue ? (int)d.Value : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            double? d = Number(key);
            return d.HasValue ? (float)d.Value : defaultValue;
        }
        static double? Number(string key)
        {
            JsonNode n = Data[key];
            if (n == null || n.GetValueKind() != JsonValueKind.Number) return null;
            return double.Parse(n.ToJsonString(), System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Data[key] is JsonValue v && v.TryGetValue(out string s) ? s : defaultValue;
        }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { data = new JsonObject(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, Data.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping })); }
        /// <summary>The player's `prefs` command.</summary>
        public static string Dump() { Save(); return File.ReadAllText(FilePath); }
    }

    /// <summary>Public fields of [Serializable] classes, nested classes and List&lt;T&gt;.</summary>
    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        /// <summary>
        /// Public fields and public properties are written and private fields skipped, unlike
        /// Unity, which writes fields marked [SerializeField] too and no properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>A GET of http://, https:// or file:// on a background task.</summary>
    public class WWW
    {
        static HttpClient client = new HttpClient();
        Task<byte[]> task;
        public string url;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://")) task = Task.FromResult(File.Exists(new Uri(url).LocalPath) ? File.ReadAllBytes(new Uri(url).LocalPath) : null);
            else task = Task.Run(() => client.GetByteArrayAsync(url));
        }
        public bool isDone { get { return task.IsCompleted; } }
        public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : null; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public string error
        {
            get
            {
                if (!task.IsCompleted) return null;
                if (task.IsFaulted) return task.Exception.GetBaseException().Message;
                return task.Result == null ? "not found: " + url : null;
            }
        }
        public Texture2D texture { get { return new Texture2D(bytes); } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal static List<string> oneShots = new List<string>();
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1;
        [NonSerialized] bool playing;
        /// <summary>
        /// Stays true after Play until Stop, unlike Unity, where a clip that does not loop stops
        /// playing when it ends.
        /// </summary>
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null && !mute && isActiveAndEnabled) oneShots.Add(clip.name);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class ParticleSystem : Behaviour
    {
        [NonSerialized] bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
