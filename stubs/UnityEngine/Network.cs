// Stand-in for the Unity engine: WWW with real HTTP and file:// (the request completes when it is made, so game
// time does not run while it waits), the touch keyboard, and the Android device's answers to the Java calls the
// code makes (folders under the data root; the web view plug-in answers its page loads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// WWW finishes its whole request inside the constructor, so isDone and keepWaiting are settled
    /// before the caller's first check, and the other types return fixed answers.
    /// </summary>
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        public string url { get; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>
        /// This is only ever 0 or 1, and it is always 1 once the object exists. Unity's WWW reports
        /// the fraction downloaded while the request runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        public string text { get { return Encoding.UTF8.GetString(bytes ?? new byte[0]); } }
        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            try { Fetch(postData, headers); }
            catch (Exception e) { error = e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException ? "Couldn't connect to host" : e.Message; }
            isDone = true;
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            var local = LocalPath(url);
            if (local != null)
            {
                if (File.Exists(local)) bytes = File.ReadAllBytes(local);
                else error = "Couldn't open file " + local;
                return;
            }
            using var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
            using var res = s_Client.Send(req);
            bytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
            if ((int)res.StatusCode >= 400) error = (int)res.StatusCode + " " + res.ReasonPhrase;
        }

        // file:// paths; "jar:file://<dataPath>!/assets/x" is the APK's assets folder, that is StreamingAssets.
        static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://"))
            {
                var at = url.IndexOf("!/assets/", StringComparison.Ordinal);
                return at < 0 ? null : Path.Combine(Application.streamingAssetsPath, url.Substring(at + 9));
            }
            if (url.StartsWith("file://")) return new Uri(url).LocalPath;
            if (url.StartsWith("/")) return url;
            return null;
        }

        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
        }

        /// <summary>
        /// Does nothing here. Unity's Dispose aborts a request that is still running and frees it.
        /// </summary>
        public void Dispose() { }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    // The device keyboard: what the user types arrives through Engine.TypeText.
    public sealed class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard s_Open;

        public string text { get; set; }
        public bool done { get; internal set; }
        public bool wasCanceled { get; internal set; }

        public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
        /// <summary>
        /// keyboardType is ignored here, and no keyboard is shown, whereas Unity opens the chosen
        /// layout.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            s_Open = new TouchScreenKeyboard { text = text ?? "" };
            return s_Open;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Never draws and always returns false. Unity's GUI.Button draws a button and returns true
        /// on the frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    // The Java side of the device: android.os.Environment, the activity's folders, java.io.File and the web view
    // plug-in, answered from folders under the data root.
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_Class;
        internal readonly Dictionary<string, object> m_State = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
            if (args != null && args.Length > 0) m_State["arg0"] = args[0];
        }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
        public T GetStatic<T>(string fieldName) { return (T)Answer(fieldName, null); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
        public void Dispose() { }

        static string DeviceFolder(string name)
        {
            var p = Path.Combine(Application.persistentDataPath, "..", "device", name);
            Directory.CreateDirectory(p);
            return Path.GetFullPath(p);
        }

        object Answer(string method, object[] args)
        {
            object arg0 = args != null && args.Length > 0 ? args[0] : null;
            switch (m_Class + "." + method)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "android.os.Environment.getExternalStorageState": return "mounted";
                case "android.app.Activity.getExternalFilesDir": return new AndroidJavaObject("java.io.File", DeviceFolder("external-files"));
                case "android.app.Activity.getFilesDir": return new AndroidJavaObject("java.io.File", DeviceFolder("files"));
                case "android.app.Activity.getCacheDir": return new AndroidJavaObject("java.io.File", DeviceFolder("cache"));
                case "java.io.File.getCanonicalPath":
                case "java.io.File.getAbsolutePath":
                case "java.io.File.getPath":
                case "java.io.File.toString": return m_State["arg0"];
            }
            if (m_Class == "jp.co.lanvivia.webviewplugin.WebViewPlugin")
            {
                m_State[method] = arg0;
                // The page loads at once: the plug-in reports start and finish to the object it was given in init.
                if (method == "load" && m_State.TryGetValue("init", out var target))
                {
                    var go = GameObject.Find(target as string);
                    if (go != null)
                    {
                        go.SendMessage("OnLoadStart", arg0, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnLoadFinish", arg0, SendMessageOptions.DontRequireReceiver);
                    }
                }
                return null;
            }
            // Unity throws an AndroidJavaException for a method or field it cannot find; this stub
            // only logs a warning and returns null.
            Debug.LogWarning("AndroidJava: no answer for " + m_Class + "." + method);
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
