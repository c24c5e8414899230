// Stand-in for the Unity engine: time, saved preferences, the application, resources, scenes,
// web requests and the plain components (sound, particles, camera, canvas). No sound device and
// no renderer: a sound played is recorded, particles are timed, not drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always 0.02 and read-only here, whereas Unity starts at 0.02 but lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go only to standard output or standard error, not to a Unity console or player
        /// log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public static class Input
    {
        /// <summary>The pointer's screen position; the host sets it before a tap.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Russian }

    public static class Application
    {
        /// <summary>The environment variable that chooses the data folder.</summary>
        public const string DataPathVariable = "GAME_DATA_DIR";

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Taken from the process's UI culture rather than a device setting; any language
                // besides the six mapped below gives English, while Unity reports many more
                // languages.
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "ru": return SystemLanguage.Russian;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static string persistentDataPath
        {
            get
            {
                // Set by an environment variable or else a folder under local application data,
                // and created on each read, unlike Unity's path, which comes from the company and
                // product names.
                string dir = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape-rooms");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>
        /// Only prints a line; the process keeps running, unlike Unity's Quit.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application.Quit"); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            // The load is only queued, as LoadScene queues it, and the returned operation has no
            // isDone or progress, unlike Unity's.
            SceneManagement.SceneManager.LoadScene(name);
            return new AsyncOperation();
        }
    }

    public class AsyncOperation { }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> prefs;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string[]> Prefs
        {
            get
            {
                string path = FilePath;
                if (prefs == null || loadedFrom != path)
                {
                    prefs = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path))
                        : new Dictionary<string, string[]>();
                    loadedFrom = path;
                }
                return prefs;
            }
        }

        private static string Get(string key, string type)
        {
            string[] v;
            return Prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        private static void Set(string key, string type, string value)
        {
            // Each change writes the whole file at once, where Unity keeps changes in memory until
            // Save or quit.
            Prefs[key] = new[] { type, value };
            Save();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, "s", value); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>An asset the host registered at this path, else a file of the game's Resources
        /// folder: .png gives a Sprite, .wav an AudioClip, .txt a TextAsset; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Host.GetAsset(path) ?? LoadFile(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        private static Object LoadFile(string path)
        {
            Object asset;
            if (files.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
            {
                // Only the width and height in the PNG header are read; the sprite holds no
                // pixels.
                byte[] png = File.ReadAllBytes(file + ".png");
                asset = new Sprite { width = ReadInt(png, 16), height = ReadInt(png, 20) };
            }
            else if (File.Exists(file + ".wav")) asset = new AudioClip();
            else if (File.Exists(file + ".txt")) asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            if (asset != null) asset.name = Path.GetFileName(path);
            files[path] = asset;
            return asset;
        }

        private static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>A real HTTP GET through HttpClient, which honours the http_proxy setting.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly System.Threading.Tasks.Task<string[]> request;

        public WWW(string url) { request = Fetch(url); }

        private static async System.Threading.Tasks.Task<string[]> Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage r = await client.GetAsync(url))
                {
                    string body = await r.Content.ReadAsStringAsync();
                    return new[] { body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase };
                }
            }
            catch (Exception e)
            {
                return new[] { string.Empty, e.Message };
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result[0] : string.Empty; } }
        public string error { get { return isDone ? request.Result[1] : null; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }

    public class AudioClip : Object { }

    public class Sprite : Object
    {
        internal int width, height;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private readonly List<AudioClip> m_Played = new List<AudioClip>();
        /// <summary>No sound device: what was played is recorded here.</summary>
        public IList<AudioClip> played { get { return m_Played; } }
        public void PlayOneShot(AudioClip clip) { m_Played.Add(clip); }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>No renderer: a system emits for duration seconds (or until stopped when it loops)
    /// and its particles live startLifetime seconds after that.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;
        public bool loop;
        public bool playOnAwake = true;
        private float emitEnd = float.NegativeInfinity;
        private float particlesEnd = float.NegativeInfinity;
        private readonly float createdAt = Time.time;
        private bool started;

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        private void Begin()
        {
            if (!started && playOnAwake) Emit(createdAt);
            started = true;
        }

        private void Emit(float at)
        {
            started = true;
            emitEnd = loop ? float.PositiveInfinity : at + duration;
            particlesEnd = emitEnd + startLifetime;
        }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.Emit(Time.time); }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.Begin();
                p.emitEnd = Math.Min(p.emitEnd, Time.time);
                p.particlesEnd = Math.Min(p.particlesEnd, Time.time + p.startLifetime);
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.Begin();
                if (Time.time >= p.emitEnd) p.particlesEnd = Time.time;
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.Begin();
                if (Time.time < p.particlesEnd) return true;
            }
            return false;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>No camera projection here: the screen point is taken in world units.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every root object not kept by DontDestroyOnLoad is
        /// destroyed and the scene's name recorded. Scenes are engine data: nothing else loads.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}
