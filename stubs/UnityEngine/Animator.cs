// Stand-in for the Unity engine: an Animator that plays a controller given as plain data (states, bool and
// trigger conditions, a duration, the state that follows, an animation event on entry, the bool parameters'
// defaults). Without a controller it stays in its entry state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    [Serializable]
    public class RuntimeAnimatorController : Object
    {
        public string entry = "";
        public List<AnimatorState> states = new List<AnimatorState>();
        public List<AnimatorParameter> parameters = new List<AnimatorParameter>();

        // A parameter's value before the scripts set it (bools, as the controller's parameter list gives them).
        [Serializable]
        public class AnimatorParameter
        {
            public string name = "";
            public bool defaultBool;
        }

        [Serializable]
        public class AnimatorState
        {
            public string name = "";
            public string tag = "";
            public float duration;
            public string next = "";
            public string enterEvent = "";
            public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        }

        [Serializable]
        public class AnimatorTransition
        {
            public string to = "";
            public string trigger = "";
            public List<string> whenTrue = new List<string>();
            public List<string> whenFalse = new List<string>();
        }

        internal AnimatorState Find(string n) { return states.FirstOrDefault(s => s.name == n); }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name, m_Tag;
        internal float m_Time, m_Length;

        public bool IsName(string name) { return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name); }
        public bool IsTag(string tag) { return m_Tag != null && tag == m_Tag; }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + m_Name); } }
        public int nameHash { get { return fullPathHash; } }
        public float normalizedTime { get { return m_Length > 0 ? m_Time / m_Length : 1f; } }
    }

    public sealed class Animator : Behaviour
    {
        RuntimeAnimatorController m_Controller;
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        RuntimeAnimatorController.AnimatorState m_State;
        float m_Time;
        public float speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; EnterEntry(); }
        }

        public static int StringToHash(string name) { return (int)Mathf.Crc32(Encoding.UTF8.GetBytes(name ?? "")); }

        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params[name] = false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State?.name, m_Tag = m_State?.tag, m_Time = m_Time, m_Length = m_State?.duration ?? 0f };
        }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            var s = m_Controller?.states.FirstOrDefault(x => StringToHash(x.name) == stateNameHash || StringToHash("Base Layer." + x.name) == stateNameHash);
            if (s != null) { Enter(s); m_Time = normalizedTime * s.duration; }
        }

        // The controller's start: the bool parameters take their defaults and the entry state is entered.
        void EnterEntry()
        {
            if (m_Controller != null)
                foreach (var p in m_Controller.parameters)
                    if (!m_Params.ContainsKey(p.name)) m_Params[p.name] = p.defaultBool;
            Enter(m_Controller?.Find(m_Controller.entry));
        }

        void Enter(RuntimeAnimatorController.AnimatorState s)
        {
            m_State = s;
            m_Time = 0f;
            if (s != null && !string.IsNullOrEmpty(s.enterEvent) && gameObject != null && gameObject.activeInHierarchy)
                gameObject.SendMessage(s.enterEvent, SendMessageOptions.DontRequireReceiver);
        }

        // Deactivated with its object, it forgets its state and parameters: it starts again in its entry state.
        internal void Rebind()
        {
            m_State = null;
            m_Params.Clear();
        }

        bool Holds(RuntimeAnimatorController.AnimatorTransition t)
        {
            if (t.trigger.Length > 0 && !GetBool(t.trigger)) return false;
            return t.whenTrue.All(GetBool) && t.whenFalse.All(n => !GetBool(n));
        }

        // One evaluation step: follow a transition whose conditions hold, else run out the state's duration.
        internal void Tick(float dt)
        {
            if (m_Controller == null || !isActiveAndEnabled) return;
            // A controller given by the prefab's data starts in its entry state when the animator first runs.
            if (m_State == null) EnterEntry();
            if (m_State == null) return;
            for (int guard = 0; guard < 8; guard++)
            {
                var t = m_State.transitions.FirstOrDefault(Holds);
                if (t == null) break;
                if (t.trigger.Length > 0) m_Params[t.trigger] = false;
                var to = m_Controller.Find(t.to);
                if (to == null || to == m_State) break;
                Enter(to);
            }
            m_Time += dt * speed;
            if (m_State.duration > 0 && m_Time >= m_State.duration && m_State.next.Length > 0)
            {
                var n = m_Controller.Find(m_State.next);
                if (n != null) Enter(n);
            }
        }

        internal static void TickAll()
        {
            foreach (var a in FindObjectsOfType<Animator>()) a.Tick(Time.deltaTime);
        }
    }
}
