// Stand-in for the Unity engine: time, logging, the application, screen, input, settings and the
// plain assets (textures, fonts, sounds, text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            time += dt * timeScale;
            realtimeSinceStartup += dt;
            frameCount++;
        }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        static void Write(string prefix, object message)
        {
            lock (gate) Console.WriteLine(prefix + message);
        }
        public static void Log(object message) { Write(string.Empty, message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static bool isDebugBuild { get { return true; } }
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, Android, IPhonePlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        static string root;
        static bool quitting, cancelled;
        /// <summary>True once a quit went through: the host ends the run.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>The folder that holds Assets/; found above the working folder unless set.</summary>
        public static string projectPath
        {
            get
            {
                if (root == null)
                {
                    for (string d = Directory.GetCurrentDirectory(); d != null; d = Path.GetDirectoryName(d))
                    {
                        if (Directory.Exists(Path.Combine(d, "Assets", "Resources"))) { root = d; break; }
                    }
                    for (string d = AppContext.BaseDirectory; root == null && d != null; d = Path.GetDirectoryName(d))
                    {
                        if (Directory.Exists(Path.Combine(d, "Assets", "Resources"))) root = d;
                    }
                }
                return root;
            }
            set { root = value; }
        }
        public static string dataPath { get { return projectPath + "/Assets"; } }
        static string streaming, persistent;
        public static string streamingAssetsPath
        {
            get { return streaming ?? dataPath + "/StreamingAssets"; }
            set { streaming = value; }
        }
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Path.Combine(Path.GetTempPath(), "game-persistent");
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
            set { persistent = value; }
        }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName = string.Empty;
        public static int targetFrameRate = 30;
        public static bool runInBackground;

        internal static void Reset()
        {
            hasQuit = quitting = false;
        }

        /// <summary>Sends OnApplicationQuit to every object; a CancelQuit there keeps the game running.</summary>
        public static void Quit()
        {
            if (quitting || hasQuit) return;
            quitting = true;
            cancelled = false;
            foreach (GameObject go in Engine.AllObjects().ToList())
            {
                if (go.activeInHierarchy) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
            }
            quitting = false;
            if (!cancelled)
            {
                hasQuit = true;
                Debug.Log("Application.Quit");
            }
        }
        public static void CancelQuit() { if (quitting) cancelled = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void ExternalEval(string script) { }
        /// <summary>
        /// Only records the name, where Unity loads the scene.
        /// </summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static int sleepTimeout;
        public static bool fullScreen;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC Stand In"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 2048; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
    public static class Handheld
    {
        // There is no screen to play a movie on: it ends at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
        public static void Vibrate() { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End, PageUp, PageDown,
        F1 = 282, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Keys and mouse buttons the host presses: each is down for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;
        /// <summary>
        /// Unity reports the screen's touches; this stub always reports none.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int i) { return new Touch(); }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static void Press(KeyCode key) { pending.Add(key); }
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }
        internal static void EndFrame() { }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Unity reports GetKeyUp and GetMouseButtonUp only in the frame the key or button is
        /// released. This stub returns true in the same frame as GetKeyDown, for anything given to
        /// Press.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// GetKey here is true only for the one frame after Press, where Unity keeps it true for as
        /// long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static float GetAxis(string name) { return 0f; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int def = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static float GetFloat(string key, float def = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : def; }
        public static string GetString(string key, string def = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : def; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save writes nothing, so values last only as long as the process, where Unity stores them
        /// on disk.
        /// </summary>
        public static void Save() { }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        // Layers the project names are given the next free number, as its layer settings would.
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            // Unity gives -1 for a layer name that is not defined; this stub adds the name as a
            // new layer instead.
            if (i >= 0 || string.IsNullOrEmpty(name)) return i;
            names.Add(name);
            return names.Count - 1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : string.Empty; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        public static Color backgroundColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { }
        /// <summary>
        /// Unity draws these controls and returns true for a clicked button; this stub draws
        /// nothing and never reports a click.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }
    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    // Plain assets: art and sound are blank placeholders that carry their name.
    public class Texture : Object
    {
        public int width = 64;
        public int height = 64;
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(string name) : base(name) { }
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
        /// <summary>
        /// Returns true for any non-null data and decodes nothing, where Unity returns false for
        /// bytes that are not a PNG or JPG image.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null; }
    }
    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader name it cannot find; this stub makes a new shader for
        /// any name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
    }
    public class Font : Object
    {
        public Material material = new Material();
        public Font() { }
        public Font(string name) { this.name = name; }
    }
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }
    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    /// <summary>Plays nothing: a clip counts as playing until its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float end = -1f;
        public bool isPlaying { get { return loop ? end >= 0 : Time.time < end; } }
        public void Play() { end = clip == null ? -1f : Time.time + clip.length; }
        public void Stop() { end = -1f; }
        public void PlayOneShot(AudioClip c) { clip = c; Play(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
    }
}
