// Stand-in for the Unity engine: GameObject, with components, names, tags, layers and activation.
// A placeholder (a prefab or child that the project does not ship) answers transform.Find with a placeholder
// child and GetComponent<T> with a new T.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveInHierarchy;
        internal bool m_Persistent;
        internal bool m_IsAsset;
        internal bool m_Placeholder;
        string m_Tag = "Untagged";
        int m_Layer;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool active, bool asset = false)
        {
            this.name = name;
            m_ActiveSelf = active;
            m_IsAsset = asset || Engine.CreatingAssets;
            // The transform is always a RectTransform in this stub, while Unity gives a new
            // GameObject a plain Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
            m_ActiveInHierarchy = ComputeActive();
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is stored here, while Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return m_ActiveInHierarchy && !m_Destroyed; } }

        internal bool ComputeActive()
        {
            if (!m_ActiveSelf || m_IsAsset || m_Destroyed) return false;
            var p = m_Transform.parent;
            return p == null || p.gameObject.m_ActiveInHierarchy;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshActive(this);
        }

        // ---- Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null) throw new ArgumentNullException(nameof(componentType), "AddComponent asking for invalid type");
            return AddComponentInternal(componentType, true);
        }

        internal Component AddComponentInternal(Type type, bool initSerialized)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return m_Transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("AddComponent asking for invalid type " + type.FullName);
            foreach (var req in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                if (GetComponent(req.m_Type0) == null && !req.m_Type0.IsAbstract) AddComponentInternal(req.m_Type0, initSerialized);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (initSerialized) Engine.InitSerializedFields(c, m_Placeholder);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            if (m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        // By the script class's name; as with a type, a component of a class derived from it answers too.
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                for (var t = c.GetType(); t != null && !c.m_Destroyed; t = t.BaseType)
                    if (t.Name == type || t.FullName == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var found = Walk(includeInactive).SelectMany(g => g.m_Components).FirstOrDefault(c => !c.m_Destroyed && c is T);
            if (found == null && m_Placeholder) return GetComponent<T>();
            return (T)(object)found;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Walk(includeInactive).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.m_Components)
                    if (!c.m_Destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        // This object and its descendants, depth first (inactive ones only when asked, as GetComponentsInChildren does).
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (m_Destroyed) yield break;
            if (!includeInactive && !activeInHierarchy && !m_IsAsset) yield break;
            yield return this;
            foreach (var child in m_Transform.m_Children.ToList())
                foreach (var g in child.gameObject.Walk(includeInactive))
                    yield return g;
        }

        // ---- Messages
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToList())
                if (c is MonoBehaviour mb && !c.m_Destroyed)
                    received |= Engine.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored, so a missing receiver never logs an error here,
            // unlike Unity with RequireReceiver.
            for (var t = m_Transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        // ---- Finding objects
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in Engine.LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            CheckTag(tag);
            return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.m_Tag == tag);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            CheckTag(tag);
            return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.m_Tag == tag).ToArray();
        }

        static void CheckTag(string tag)
        {
            // Only a null or empty tag throws in this stub, while Unity throws for any tag that is
            // not defined in the project.
            if (string.IsNullOrEmpty(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type form exists here, while Unity's RequireComponent also takes two or
        /// three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
