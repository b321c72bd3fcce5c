// Stand-in for Unity's static services: Time (driven by the frame loop), Debug (to standard output), Application,
// Screen, PlayerPrefs (in memory), attributes, assets (blank placeholders) and the AudioSource (keeps what plays).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Follows the frame loop's unscaledTime, not a wall clock as in Unity, so it stands still
        /// between Advance calls.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Unity steps fixedTime by fixedDeltaTime, but here it is simply time and fixedDeltaTime
        /// plays no part in it; likewise smoothDeltaTime is the last deltaTime, not a smoothed one.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public TouchPhase phase; }

    // The touch screen: the player queues the phases of one finger, one a frame (a tap is Began then Ended); the keys
    // it queues go down one a frame, and its tilt is the device's acceleration.
    public static class Input
    {
        static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
        static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
        /// <summary>A key down for one frame, the next frame that has none.</summary>
        public static void QueueKey(KeyCode key) { keys.Enqueue(key); }
        /// <summary>The device's tilt, kept until the next one.</summary>
        public static Vector3 acceleration { get; set; }
        /// <summary>
        /// Always Unknown, whatever acceleration is set to, whereas Unity reports the device's
        /// physical orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
        static readonly Queue<TouchPhase> queued = new Queue<TouchPhase>();
        static TouchPhase? current;
        public static int touchCount { get { return current.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { phase = current.Value }; }
        public static void QueueTouch(params TouchPhase[] phases) { foreach (TouchPhase p in phases) queued.Enqueue(p); }
        internal static void NextFrame()
        {
            current = queued.Count > 0 ? queued.Dequeue() : (TouchPhase?)null;
            keyDown = keys.Count > 0 ? keys.Dequeue() : KeyCode.None;
        }
        internal static void Reset() { queued.Clear(); current = null; keys.Clear(); keyDown = KeyCode.None; acceleration = Vector3.zero; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        /// <summary>Where the log goes; standard output unless a test points it elsewhere.</summary>
        public static Action<LogType, string> Sink = (type, text) => Console.WriteLine(text);

        static void Write(LogType type, object message) { Sink?.Invoke(type, message == null ? "Null" : message.ToString()); }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void Break() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "com.plaza.client";
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "Program";
        public static string companyName { get; set; } = "Program";
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Stays false even when platform is set to Android or IPhonePlayer, whereas in Unity it
        /// follows the running platform.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = 30;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ProgramPlayer"); } }
        public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
        /// <summary>The addresses that OpenURL was asked to open, last one last (nothing is opened here).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; private set; }
        public static event Action quitting;
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only records the request and raises quitting, so the process keeps running, whereas a
        /// Unity player exits.
        /// </summary>
        public static void Quit() { QuitRequested = true; quitting?.Invoke(); }
        public static void Quit(int exitCode) { Quit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, and SetResolution changes width and height at once; in Unity they are
        /// read-only and a new resolution takes effect at the end of the frame.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// Fixed at 96 for every display, whereas Unity reports the screen's density, or 0 when it
        /// is unknown.
        /// </summary>
        public static float dpi { get { return 96f; } }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }
    public enum KeyCode { None = 0, Escape = 27, Q = 113, W = 119 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "player-" + Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so values last as long as the process and Save does nothing,
        /// whereas Unity writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class ContextMenuItemAttribute : PropertyAttribute { public ContextMenuItemAttribute(string name, string function) { } }
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { public RuntimeInitializeOnLoadMethodAttribute() { } }
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }

    /// <summary>Art and sound are not shipped: each asset is a blank placeholder that has only its name.</summary>
    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() { }
        /// <summary>
        /// Decodes nothing: any non-empty array gives true and the size stays as it was, whereas
        /// Unity decodes PNG or JPG data, resizes the texture to the image and returns false on bad
        /// data.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) { return Color.white; }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; } }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect { get; internal set; } = new Rect(0, 0, 100, 100);
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; internal set; } = new Vector2(50, 50);
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0)); } }
        public float pixelsPerUnit { get { return 100f; } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "Sprite" };
        }
        /// <summary>
        /// pixelsPerUnit is ignored and every sprite reads 100, so bounds is the rect in hundreds
        /// of pixels: a 200 x 50 rect gives a 2 x 0.5 box.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
        internal Material() { }
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public void SetFloat(string n, float v) { props[n] = v; }
        public float GetFloat(string n) { return props.TryGetValue(n, out object v) ? (float)v : 0f; }
        public IEnumerable<KeyValuePair<string, float>> Floats() { foreach (var p in props) if (p.Value is float f) yield return new KeyValuePair<string, float>(p.Key, f); }
        public void SetColor(string n, Color v) { props[n] = v; }
        public Color GetColor(string n) { return props.TryGetValue(n, out object v) ? (Color)v : Color.white; }
        public void SetTexture(string n, Texture v) { props[n] = v; }
        public void SetInt(string n, int v) { props[n] = v; }
        public bool HasProperty(string n) { return true; }
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }
    /// <summary>
    /// Returns a new shader for any name, whereas Unity returns null when no shader has that name.
    /// </summary>
    public class Shader : Object { public static Shader Find(string n) { return new Shader { name = n }; } }
    public class Mesh : Object { }
    /// <summary>A 3D object's shape and its look; a text drawn in the 3D scene.</summary>
    public sealed class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } } }
    /// <summary>
    /// material hands back the shared one, so changing it reaches every user of sharedMaterial,
    /// whereas Unity's material makes a per-renderer copy on first use.
    /// </summary>
    public class Renderer : Component { public bool enabled = true; public Material sharedMaterial; public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } } }
    public sealed class MeshRenderer : Renderer { }
    public sealed class TextMesh : Component { public string text = ""; }
    public class Font : Object { }
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
        public int samples { get { return 44100; } }
        public int channels { get { return 2; } }
        public int frequency { get { return 44100; } }
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; public static bool pause { get; set; } }

    /// <summary>Plays nothing: it keeps its clip and whether it plays; a clip that does not loop ends after its length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f, time;
        [NonSerialized] float endsAt = -1f;
        [NonSerialized] bool playing, paused;
        /// <summary>The clips that PlayOneShot played, in order.</summary>
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// Ends by unscaledTime alone, and pitch and the time field play no part, unlike in Unity:
        /// a non-looping source played at unscaledTime 5 with its one-second clip reads true until
        /// 6, and with no clip it is false at once.
        /// </summary>
        public bool isPlaying { get { return playing && !paused && (loop || endsAt < 0 || Time.unscaledTime < endsAt); } }
        public void Play() { playing = true; paused = false; endsAt = clip == null ? Time.unscaledTime : Time.unscaledTime + clip.length; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        /// <summary>
        /// Plays and creates nothing, whereas Unity makes a temporary object that plays the clip
        /// and then destroys itself.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    /// <summary>Draws no particles: it keeps whether it plays and its playback time.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        [NonSerialized] float from, startedAt;

        public bool isPlaying { get { return playing; } }
        public float time { get { return playing ? from + Time.time - startedAt : from; } }
        public void Play() { if (!playing) { playing = true; startedAt = Time.time; } }
        public void Stop() { playing = false; from = 0f; }
        public void Simulate(float t, bool withChildren, bool restart) { from = (restart ? 0f : time) + t; playing = false; }
    }

    /// <summary>Has no clips: it keeps the state last played.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public string stateName = string.Empty;
        public void Play(string stateName, int layer, float normalizedTime) { this.stateName = stateName; }
    }
}
