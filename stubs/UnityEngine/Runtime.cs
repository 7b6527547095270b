// Stand-in for the Unity engine: time, yield instructions, scenes, the application and its folders, PlayerPrefs
// (kept in a file), the log, and input fed by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unity's clock follows real time. Here each frame counts as this fixed step, so time,
        /// deltaTime and even realtimeSinceStartup advance only as frames are run.
        /// </summary>
        public const float Step = 0.02f;
        public static float time { get; private set; }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float fixedDeltaTime { get; set; } = Step;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = Step; }
        internal static void BeginFrame() { frameCount++; }
        internal static void EndFrame() { time += deltaTime; realtimeSinceStartup += Step; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal System.Collections.IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<System.Collections.IEnumerator> m_Stack = new Stack<System.Collections.IEnumerator>();
        internal object m_Waiting;
        internal int m_YieldFrame;
        internal float m_WakeTime;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's operations start unfinished and report progress. Here an operation is done from
        /// the start.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    // The application folders are folders under the one data root that the host or the test set (Engine.Reset).
    public static class Application
    {
        static string Folder(string name)
        {
            var p = Path.Combine(Engine.DataRoot ?? Path.GetTempPath(), name);
            Directory.CreateDirectory(p);
            return p;
        }

        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string dataPath { get { return Folder("data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.ContentRoot, "StreamingAssets"); } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Unity reports the device's language, and the value is read-only there. Here it is a
        /// settable value that starts as Japanese.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static string version { get; set; } = "1.9.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The URLs the game asked to open, newest last (there is no browser).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL: " + url); }
        public static void Quit() { Engine.Quit(); }
        public static void CaptureScreenshot(string filename)
        {
            // Nothing is rendered: the capture is a blank PNG written where Unity writes it.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(2, 2).EncodeToPNG());
        }
    }

    // The device's description, as Unity reports it on an Android phone.
    public static class SystemInfo
    {
        public static string operatingSystem { get; set; } = "Android OS 8.0.0 / API-26";
        public static string deviceModel { get; set; } = "Host";
    }

    // PlayerPrefs kept as JSON in a file under the persistent data folder, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            s_Values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values)); }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
        public static void DeleteAll() { s_Values.Clear(); Save(); }
        public static void SetString(string key, string value) { s_Values[key] = JsonSerializer.SerializeToElement(value ?? ""); Save(); }
        public static void SetInt(string key, int value) { s_Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return s_Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return s_Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger logger { get; } = new Logger();
        public static bool isDebugBuild { get; set; } = true;

        /// <summary>Where the log goes (the host prints it; tests may collect it).</summary>
        public static Action<string> Output = Console.WriteLine;

        static void Write(string kind, object message)
        {
            if (logger.logEnabled) Output?.Invoke(kind + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        /// <summary>
        /// Unity draws these lines in the editor's scene view, and Break pauses the editor. Here
        /// all of them do nothing.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void Break() { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; deltaPosition = Vector2.zero; }
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Touches come from the host (Engine.Tap/Drag), one state a frame; the mouse follows the first touch.
    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_Mouse;
        static bool s_Down;

        internal static void Set(Touch[] touches)
        {
            s_Touches = touches ?? new Touch[0];
            if (s_Touches.Length > 0)
            {
                s_Mouse = s_Touches[0].position;
                s_Down = s_Touches[0].phase != TouchPhase.Ended && s_Touches[0].phase != TouchPhase.Canceled;
            }
            else s_Down = false;
        }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Vector3 mousePosition { get { return s_Mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_Down; }
        /// <summary>
        /// Unity gives true only in the frame the button is released. Here it is true in every
        /// frame whose first touch the host hands in as ended or cancelled.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Touches.Length > 0 && !s_Down; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        /// <summary>
        /// Unity reports the device's density and size. Here the density is always 320, and width
        /// and height are plain settable values.
        /// </summary>
        public static float dpi { get { return 320f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
