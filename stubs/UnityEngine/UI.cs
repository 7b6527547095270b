// Stand-in for the Unity engine: UnityEvent, the event system and the uGUI components. The components hold their
// values and raise their events (a Button click invokes onClick, a Toggle change onValueChanged); nothing is drawn.
// UnityEvents hold the editor's listeners (persistent calls) as a prefab's data gives them. The event system sends
// touches to the pointer handlers that a Physics2DRaycaster finds under them (colliders; graphics have no layout).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    // The listeners set in the editor (a prefab or scene file): a target object, a method name and how it is called
    // (with the event's own arguments, with none, or with one fixed argument).
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName = "";
        public PersistentListenerMode m_Mode = PersistentListenerMode.EventDefined;
        public ArgumentCache m_Arguments = new ArgumentCache();

        internal void Invoke(object[] eventArgs)
        {
            if (m_Target == null || string.IsNullOrEmpty(m_MethodName)) return;
            object[] args;
            Type[] types;
            switch (m_Mode)
            {
                case PersistentListenerMode.Void: args = new object[0]; break;
                case PersistentListenerMode.Object: args = new object[] { m_Arguments.m_ObjectArgument }; break;
                case PersistentListenerMode.Int: args = new object[] { m_Arguments.m_IntArgument }; break;
                case PersistentListenerMode.Float: args = new object[] { m_Arguments.m_FloatArgument }; break;
                case PersistentListenerMode.String: args = new object[] { m_Arguments.m_StringArgument }; break;
                case PersistentListenerMode.Bool: args = new object[] { m_Arguments.m_BoolArgument }; break;
                default: args = eventArgs; break;
            }
            types = args.Select(a => a?.GetType()).ToArray();
            var method = m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == m_MethodName && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => types[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsAssignableFrom(types[i])).All(ok => ok));
            if (method == null) throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
            try { method.Invoke(m_Target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public class ArgumentCache
    {
        public Object m_ObjectArgument;
        public int m_IntArgument;
        public float m_FloatArgument;
        public string m_StringArgument = "";
        public bool m_BoolArgument;
    }

    [Serializable]
    public class PersistentCallGroup
    {
        public List<PersistentCall> m_Calls = new List<PersistentCall>();
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();
        [SerializeField] PersistentCallGroup m_PersistentCalls = new PersistentCallGroup();
        /// <summary>
        /// Unity's events also offer RemoveListener for a single listener. Here only all code-added
        /// listeners can be removed at once, and the editor's listeners stay.
        /// </summary>
        public void RemoveAllListeners() { m_Listeners.Clear(); }
        // The editor's listeners are called first, then those added by code.
        internal void InvokePersistent(params object[] args)
        {
            if (m_PersistentCalls == null) return;
            foreach (var c in m_PersistentCalls.m_Calls.ToArray()) c.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void Invoke() { InvokePersistent(); foreach (var d in m_Listeners.ToArray()) ((UnityAction)d)(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unlike Unity's UnityEvent&lt;T0&gt;, this class offers no AddListener, so Invoke reaches
        /// the editor's listeners and only those put in m_Listeners directly.
        /// </summary>
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (var d in m_Listeners.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { m_Listeners.Add(call); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokePersistent(arg0, arg1, arg2); foreach (var d in m_Listeners.ToArray()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { if (current == this) current = null; m_Press = null; }

        // The first touch, as the standalone input module sends it: down and up to the handler under the press,
        // the potential drag and the drags to the drag handler found at the press, a click when it is let go without a drag.
        PointerEventData m_Press;
        GameObject m_Down, m_Drag, m_Click;
        bool m_Dragging;

        protected virtual void Update()
        {
            if (Input.touchCount == 0) return;
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                var hit = Physics2DRaycaster.RaycastAll(touch.position);
                m_Press = new PointerEventData(this) { position = touch.position, pressPosition = touch.position, pointerId = touch.fingerId };
                m_Down = Handler<IPointerDownHandler>(hit);
                m_Drag = Handler<IDragHandler>(hit);
                m_Click = Handler<IPointerClickHandler>(hit);
                m_Dragging = false;
                m_Press.pointerPress = m_Down ?? m_Click;
                if (m_Down != null) foreach (var h in m_Down.GetComponents<IPointerDownHandler>()) h.OnPointerDown(m_Press);
                if (m_Drag != null) foreach (var h in m_Drag.GetComponents<IInitializePotentialDragHandler>()) h.OnInitializePotentialDrag(m_Press);
                return;
            }
            if (m_Press == null) return;
            m_Press.delta = touch.position - m_Press.position;
            m_Press.position = touch.position;
            // Unity waits until the finger has moved past the event system's drag threshold before
            // a drag begins. Here the first Moved phase starts it, so any move also cancels the
            // click.
            if (touch.phase == TouchPhase.Moved && m_Drag != null)
            {
                if (!m_Dragging)
                {
                    m_Dragging = true;
                    foreach (var h in m_Drag.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(m_Press);
                }
                foreach (var h in m_Drag.GetComponents<IDragHandler>()) h.OnDrag(m_Press);
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                var press = m_Press;
                m_Press = null;
                if (m_Down != null) foreach (var h in m_Down.GetComponents<IPointerUpHandler>()) h.OnPointerUp(press);
                if (!m_Dragging && m_Click != null && Handler<IPointerClickHandler>(Physics2DRaycaster.RaycastAll(touch.position)) == m_Click)
                    foreach (var h in m_Click.GetComponents<IPointerClickHandler>()) h.OnPointerClick(press);
                if (m_Dragging && m_Drag != null) foreach (var h in m_Drag.GetComponents<IEndDragHandler>()) h.OnEndDrag(press);
            }
        }

        // ExecuteEvents.GetEventHandler: the nearest object up from the hit that handles the event.
        static GameObject Handler<T>(GameObject hit) where T : class
        {
            for (var t = hit != null ? hit.transform : null; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponents<Component>().Any(c => c is T && (!(c is Behaviour b) || b.enabled)))
                    return t.gameObject;
            return null;
        }
    }

    // Finds the colliders under a screen point for the event system: through each camera that has one, on its event
    // mask, the nearest to the camera first.
    public class Physics2DRaycaster : UIBehaviour
    {
        [SerializeField] int m_EventMask = -1;
        public LayerMask eventMask { get { return m_EventMask; } set { m_EventMask = value; } }

        internal static GameObject RaycastAll(Vector2 screen)
        {
            // Unity gathers the hits of every raycaster and sorts them together. Here the first
            // raycaster that hits anything, in the order FindObjectsOfType gives, decides.
            foreach (var r in FindObjectsOfType<Physics2DRaycaster>())
            {
                var cam = r.GetComponent<Camera>();
                if (cam == null || !r.isActiveAndEnabled) continue;
                var p = cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0));
                var hit = Physics2D.OverlapPointAll(p, r.m_EventMask & cam.cullingMask).OrderBy(c => c.transform.position.z).FirstOrDefault();
                if (hit != null) return hit.gameObject;
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public float lineSpacing = 1f;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        readonly TextGenerator m_Generator = new TextGenerator();
        /// <summary>
        /// Unity fills this generator when the text is rebuilt. Here it is filled again at every
        /// read, from the RectTransform's rect size, so lineCount follows the current text.
        /// </summary>
        public TextGenerator cachedTextGenerator { get { m_Generator.Populate(text, GetGenerationSettings(rectTransform.rect.size)); return m_Generator; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { font = font, fontSize = fontSize, lineSpacing = lineSpacing, generationExtents = extents, horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow };
        }
    }

    /// <summary>
    /// Unity hides children outside the mask's graphic. Nothing is masked here.
    /// </summary>
    public class Mask : UIBehaviour { }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) m_OnClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                // in a group that must keep one on, the last one on stays on; one turned on turns the others off
                if (!value && group != null && !group.allowSwitchOff && m_IsOn && !group.OthersOn(this)) return;
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal bool OthersOn(Toggle toggle) { return FindObjectsOfType<Toggle>().Any(t => t != toggle && t.group == this && t.isOn); }
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in FindObjectsOfType<Toggle>())
                if (t != toggle && t.group == this && t.isOn) { var keep = allowSwitchOff; allowSwitchOff = true; t.isOn = false; allowSwitchOff = keep; }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        [SerializeField] float m_Value;
        public float value
        {
            get { return m_Value; }
            set { var v = Mathf.Clamp(value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        [SerializeField] float m_Value;
        public float value
        {
            get { return m_Value; }
            set { var v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    // On a phone a tap opens the device keyboard; what is typed there becomes the text when the keyboard is closed.
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        [SerializeField] string m_Text = "";
        [NonSerialized] TouchScreenKeyboard m_Keyboard;
        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) m_Keyboard = TouchScreenKeyboard.Open(m_Text); }
        protected virtual void LateUpdate()
        {
            if (m_Keyboard == null || !m_Keyboard.done) return;
            var k = m_Keyboard;
            m_Keyboard = null;
            if (!k.wasCanceled) text = k.text;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        [SerializeField] int m_Value;
        public int value
        {
            get { return m_Value; }
            // Unity clamps the value to the range of the options. Here any int is kept and raised
            // as it is.
            set { if (value == m_Value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
        public void ClearOptions() { options.Clear(); m_Value = 0; }
        public void AddOptions(List<string> list) { foreach (var s in list) options.Add(new OptionData(s)); }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IInitializePotentialDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public float decelerationRate = 0.135f;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity;
        bool m_Dragging;
        Vector2 m_DragStart, m_ContentStart;

        /// <summary>
        /// Unity derives the normalized positions from where the content sits in the viewport. Here
        /// they are stored values that dragging neither reads nor changes.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
        public float horizontalNormalizedPosition { get; set; }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_Dragging = true;
            m_DragStart = eventData.position;
            m_ContentStart = content != null ? content.anchoredPosition : Vector2.zero;
        }
        /// <summary>
        /// Unity bounds the drag by movementType (elastic or clamped) and records the drag's
        /// velocity for inertia. Here the content simply follows the finger's offset from where the
        /// drag began.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || content == null) return;
            var d = eventData.position - m_DragStart;
            content.anchoredPosition = m_ContentStart + new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            onValueChanged.Invoke(normalizedPosition);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }
        /// <summary>
        /// Unity scrolls the content with the mouse wheel. Here scrolling does nothing.
        /// </summary>
        public virtual void OnScroll(PointerEventData data) { }
        /// <summary>
        /// Nothing here computes velocity from a drag. A velocity set from outside moves the
        /// content each frame and decays by decelerationRate per second. With 0.135 and a 0.02 s
        /// step, it shrinks by about 4% a frame and stops once its magnitude is under 1.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (m_Dragging || content == null || velocity == Vector2.zero) return;
            content.anchoredPosition += velocity * Time.unscaledDeltaTime;
            velocity *= Mathf.Pow(decelerationRate, Time.unscaledDeltaTime);
            if (velocity.magnitude < 1f) velocity = Vector2.zero;
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
    }

    /// <summary>
    /// No layout is computed by these groups or by LayoutElement, whereas Unity positions and sizes
    /// the children from them.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
    }
}
