// Stand-in for the Unity player: the one class that exists only in the stand-in. The host and the tests use it to
// set the data root, register scene builders, run frames, feed touches and deliver the physics engine's contacts.
// Everything else in this folder is the engine's own API, as the game's scripts call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
        static readonly Queue<Touch[]> s_Input = new Queue<Touch[]>();
        static readonly List<Contact> s_Contacts = new List<Contact>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static bool s_Defer;
        static string s_PendingScene;

        /// <summary>Exceptions thrown by the game's scripts (logged and swallowed, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Folder that holds the shipped Resources and StreamingAssets (the build output by default).</summary>
        public static string ContentRoot = AppContext.BaseDirectory;

        internal static bool CreatingAssets;
        internal static string DataRoot;
        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }

        /// <summary>Empties the world and points the application folders at a data root.</summary>
        public static void Reset(string dataRoot)
        {
            foreach (var go in s_Objects.ToList()) MarkDestroyed(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_PendingDestroy.Clear();
            s_Scenes.Clear(); s_Deferred.Clear(); s_Input.Clear(); s_Contacts.Clear(); Exceptions.Clear();
            s_Defer = false; s_PendingScene = null; ActiveScene = ""; QuitRequested = false;
            DataRoot = Path.GetFullPath(dataRoot);
            Directory.CreateDirectory(DataRoot);
            Time.Reset();
            Input.Set(null);
            Physics2D.ResetState();
            PlayerPrefs.Load();
            Resources.ResetCache();
        }

        public static void RegisterScene(string name, Action builder) { s_Scenes[name] = builder; }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.Set(s_Input.Count > 0 ? s_Input.Dequeue() : null);
            // One list for the frame: a behaviour added during it has not started, so no later loop would run it.
            var behaviours = Snapshot();
            foreach (var mb in behaviours)
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    if (Call(mb, "Start", null) is IEnumerator e) StartCoroutine(mb, e, "Start");
                }
            // FixedUpdate runs exactly once per frame, tied to no fixed time step; Unity runs it
            // zero, one or several times a frame to keep pace with its fixed time step.
            foreach (var mb in behaviours) if (Runs(mb)) Call(mb, "FixedUpdate", null);
            // Stay messages come only from contacts opened by Collide or Trigger; no physics step
            // moves or separates bodies here, so a contact lasts until Separate, a disable, a
            // deactivation or a destroy ends it.
            foreach (var c in s_Contacts.ToList()) c.Stay();
            foreach (var mb in behaviours) if (Runs(mb)) Call(mb, "Update", null);
            RunCoroutines(false);
            Animator.TickAll();
            foreach (var mb in behaviours) if (Runs(mb)) Call(mb, "LateUpdate", null);
            RunCoroutines(true);
            DestroyDue();
            if (s_PendingScene != null) { var s = s_PendingScene; s_PendingScene = null; BuildScene(s); }
            Time.EndFrame();
        }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }

        /// <summary>Runs frames until the condition holds (at most maxFrames); tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 2000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
            return condition();
        }

        // ---- Input from outside: each queued state is one frame's touches.
        public static void Tap(Vector2 screen)
        {
            s_Input.Enqueue(new[] { new Touch(0, screen, TouchPhase.Began) });
            s_Input.Enqueue(new[] { new Touch(0, screen, TouchPhase.Ended) });
        }

        public static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            s_Input.Enqueue(new[] { new Touch(0, from, TouchPhase.Began) });
            for (int i = 1; i <= steps; i++)
                s_Input.Enqueue(new[] { new Touch(0, Vector2.Lerp(from, to, i / (float)steps), TouchPhase.Moved) });
            s_Input.Enqueue(new[] { new Touch(0, to, TouchPhase.Ended) });
        }

        /// <summary>Types text into the open device keyboard and closes it.</summary>
        public static void TypeText(string text)
        {
            var k = TouchScreenKeyboard.s_Open;
            if (k == null) return;
            k.text = text;
            k.done = true;
        }

        // ---- Contacts: the physics engine's part, delivered by the host and the tests.
        public static void Collide(GameObject a, GameObject b) { Collide(ColliderOf(a), ColliderOf(b)); }
        public static void Collide(Collider2D a, Collider2D b) { Touching(a, b, false); }
        public static void Trigger(GameObject a, GameObject b) { Trigger(ColliderOf(a), ColliderOf(b)); }
        public static void Trigger(Collider2D a, Collider2D b) { Touching(a, b, true); }
        public static void Separate(GameObject a, GameObject b) { Separate(ColliderOf(a), ColliderOf(b)); }
        public static void Separate(Collider2D a, Collider2D b)
        {
            var c = s_Contacts.FirstOrDefault(x => x.Joins(a, b));
            if (c != null) c.End();
        }

        static Collider2D ColliderOf(GameObject go)
        {
            var c = go.GetComponent<Collider2D>() ?? go.GetComponentInChildren<Collider2D>();
            if (c == null) throw new ArgumentException(go.name + " has no Collider2D");
            return c;
        }

        static void Touching(Collider2D a, Collider2D b, bool trigger)
        {
            if (!Physics2D.CanTouch(a, b)) return;
            if (s_Contacts.Any(x => x.Joins(a, b))) return;
            var c = new Contact { A = a, B = b, IsTrigger = trigger };
            s_Contacts.Add(c);
            c.Send("Enter");
        }

        internal static void EndContacts(Func<Contact, bool> which)
        {
            foreach (var c in s_Contacts.Where(which).ToList()) c.End();
        }

        internal sealed class Contact
        {
            internal Collider2D A, B;
            internal bool IsTrigger;

            internal bool Joins(Collider2D a, Collider2D b) { return A == a && B == b || A == b && B == a; }

            internal void End() { s_Contacts.Remove(this); Send("Exit"); }

            internal void Stay()
            {
                if (A == null || B == null || !A.isActiveAndEnabled || !B.isActiveAndEnabled) { End(); return; }
                Send("Stay");
            }

            internal void Send(string phase)
            {
                if (IsTrigger) { SendSide(A, B, "OnTrigger" + phase + "2D", B); SendSide(B, A, "OnTrigger" + phase + "2D", A); }
                else { SendSide(A, B, "OnCollision" + phase + "2D", new Collision2D(B, A)); SendSide(B, A, "OnCollision" + phase + "2D", new Collision2D(A, B)); }
            }

            static void SendSide(Collider2D self, Collider2D other, string message, object arg)
            {
                if (self == null || self.m_Destroyed) return;
                var targets = new List<GameObject> { self.gameObject };
                var body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
                foreach (var go in targets)
                    foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToList())
                        if (!mb.m_Destroyed && go.activeInHierarchy) Engine.Send(mb, message, arg);
            }
        }

        // ---- Object registry and life cycle
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList();
        }

        static List<MonoBehaviour> Snapshot()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            return s_Behaviours.ToList();
        }

        static bool Runs(MonoBehaviour mb) { return mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled; }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            s_Behaviours.Add(mb);
            if (!c.gameObject.activeInHierarchy) return;
            WakeOrDefer(mb);
        }

        // While a scene is built or a hierarchy copied, the behaviours wake when it is complete (EndDefer).
        static void WakeOrDefer(MonoBehaviour mb)
        {
            if (s_Defer) s_Deferred.Add(mb); else Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake", null); }
            if (mb.m_Enabled && !mb.m_OnEnableSent && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableSent = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableSent) return;
            mb.m_OnEnableSent = false;
            Call(mb, "OnDisable", null);
        }

        internal static bool BeginDefer() { var was = s_Defer; s_Defer = true; return was; }

        internal static void EndDefer(bool was)
        {
            if (was) return;
            s_Defer = false;
            var list = s_Deferred.ToList();
            s_Deferred.Clear();
            foreach (var mb in list) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is Collider2D col && !b.m_Enabled) EndContacts(c => c.A == col || c.B == col);
            if (!(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) WakeOrDefer(mb);
            else Sleep(mb);
        }

        internal static void Reparented(GameObject go) { RefreshActive(go); }

        // Recomputes activeInHierarchy below go and sends Awake/OnEnable or OnDisable where it changed.
        internal static void RefreshActive(GameObject go)
        {
            var woke = new List<MonoBehaviour>();
            var slept = new List<GameObject>();
            Refresh(go, woke, slept);
            foreach (var g in slept)
            {
                foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList()) { Sleep(mb); StopCoroutines(mb, c => true); }
                foreach (var animator in g.m_Components.OfType<Animator>()) animator.Rebind();
                EndContacts(c => c.A != null && c.A.gameObject == g || c.B != null && c.B.gameObject == g);
            }
            foreach (var mb in woke) WakeOrDefer(mb);
        }

        static void Refresh(GameObject go, List<MonoBehaviour> woke, List<GameObject> slept)
        {
            bool now = go.ComputeActive();
            if (now != go.m_ActiveInHierarchy)
            {
                go.m_ActiveInHierarchy = now;
                if (now) woke.AddRange(go.m_Components.OfType<MonoBehaviour>());
                else slept.Add(go);
            }
            foreach (var child in go.transform.m_Children.ToList()) Refresh(child.gameObject, woke, slept);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is GameObject g && g.m_IsAsset || s_PendingDestroy.Any(p => ReferenceEquals(p.Key, obj))) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // Destroy(obj, t) whose time has come.
        static void DestroyDue()
        {
            foreach (var p in s_PendingDestroy.ToList())
                if (p.Value <= Time.time) { s_PendingDestroy.Remove(p); DestroyNow(p.Key); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var all = go.Walk(true).ToList();
                foreach (var g in all) foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList()) if (g.activeInHierarchy) Sleep(mb);
                foreach (var g in all) foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                    { StopCoroutines(mb, c => true); if (mb.m_Awoken) Call(mb, "OnDestroy", null); }
                EndContacts(c => all.Contains(c.A?.gameObject) || all.Contains(c.B?.gameObject));
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                foreach (var g in all) MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored; Unity refuses it too but logs an
                // error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    if (c.gameObject.activeInHierarchy) Sleep(mb);
                    StopCoroutines(mb, x => true);
                    if (mb.m_Awoken) Call(mb, "OnDestroy", null);
                }
                if (c is Collider2D col) EndContacts(x => x.A == col || x.B == col);
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            s_Objects.Remove(g);    // first: a destroyed object equals nothing
            g.m_Destroyed = true;
            g.m_ActiveInHierarchy = false;
            foreach (var c in g.m_Components) c.m_Destroyed = true;
        }

        // ---- Scenes
        internal static void LoadScene(string name) { s_PendingScene = name; }

        static void BuildScene(string name)
        {
            if (!s_Scenes.TryGetValue(name, out var builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.m_Persistent).ToList()) DestroyNow(go);
            s_Coroutines.RemoveAll(c => c.m_Owner.m_Destroyed);
            ActiveScene = name;
            var was = BeginDefer();
            try { builder(); }
            catch (Exception e) { Record(e); }
            finally { EndDefer(was); }
            // What the new scene's objects destroyed in their Awake (a second singleton) goes before its first Start/Update.
            DestroyDue();
        }

        // ---- Placeholders and serialized defaults
        internal static GameObject CreatePlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name, true, parent != null && parent.gameObject.m_IsAsset) { m_Placeholder = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        // As Unity's serializer does for a new component: null strings, arrays, lists and serializable classes get
        // empty values; on a placeholder, null references to engine objects get placeholders too.
        internal static void InitSerializedFields(Object c, bool placeholder = false)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            // Components that refer to each other (a.b, b.a) get one placeholder each, not an endless chain.
            bool filling = placeholder && s_Filling.Add(c.GetType());
            try
            {
                foreach (var f in Cloner.SerializedFields(c.GetType()))
                {
                    if (f.GetValue(c) != null) continue;
                    var v = DefaultValue(f.FieldType, f.Name, c, placeholder, 0);
                    if (v != null) f.SetValue(c, v);
                }
            }
            finally { if (filling) s_Filling.Remove(c.GetType()); }
        }

        static readonly HashSet<Type> s_Filling = new HashSet<Type>();

        // A new engine asset (a material, a clip...) of the type, named; none where the type cannot be made.
        internal static Object BlankAsset(Type t, string name)
        {
            if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        static object DefaultValue(Type t, string name, Object owner, bool placeholder, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (!placeholder) return null;
                var at = ((Component)owner).transform;
                if (t == typeof(GameObject)) return CreatePlaceholder(name, at);
                if (typeof(Component).IsAssignableFrom(t))
                    return t.IsAbstract || s_Filling.Contains(t) ? null : CreatePlaceholder(name, at).GetComponent(t);
                return BlankAsset(t, name);
            }
            if (depth < 5 && !t.IsAbstract && !t.IsInterface && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var v = Activator.CreateInstance(t);
                foreach (var f in Cloner.SerializedFields(t))
                    if (f.GetValue(v) == null)
                    {
                        var d = DefaultValue(f.FieldType, f.Name, owner, false, depth + 1);
                        if (d != null) f.SetValue(v, d);
                    }
                return v;
            }
            return null;
        }

        // ---- Messages: methods of any accessibility, called by name.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            s_Methods[(type, name)] = m;
            return m;
        }

        static object Call(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            return Invoke(mb, m, arg);
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            if (m.GetParameters().Length == 0 && arg != null)
            {
                var withArg = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
                if (withArg != null) m = withArg;
            }
            Invoke(mb, m, arg);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                return m.Invoke(mb, ps.Length == 0 ? null : new[] { ps[0].ParameterType.IsInstanceOfType(arg) || arg == null && !ps[0].ParameterType.IsValueType ? arg : Default(ps[0].ParameterType) });
            }
            catch (TargetInvocationException e) { Record(e.InnerException ?? e); return null; }
        }

        static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        internal static void Record(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            return Invoke(mb, m, arg) as IEnumerator;
        }

        // ---- Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = name };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
            foreach (var w in s_Coroutines.Where(x => x.m_Waiting == co).ToList()) { w.m_Waiting = null; Advance(w); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Record(e); Finish(co); return; }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                if (current is Coroutine other && other.m_Done) continue;
                co.m_Waiting = current;
                co.m_YieldFrame = Time.frameCount;
                if (current is WaitForSeconds w) co.m_WakeTime = Time.time + w.m_Seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToList())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.m_Waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine other) return other.m_Done;
            if (co.m_YieldFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WakeTime - 1e-5f;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static void Quit()
        {
            // Only awoken behaviours get OnApplicationQuit, and nothing is disabled or destroyed
            // afterwards as in a Unity shutdown; the world stays as it is, and only Frames checks
            // QuitRequested, so Frame and RunUntil keep running frames after a quit.
            foreach (var mb in Snapshot()) if (mb.m_Awoken) Call(mb, "OnApplicationQuit", null);
            QuitRequested = true;
        }
    }
}
