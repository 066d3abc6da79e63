// Stand-in for the Unity engine API (UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI): uGUI components that hold
// state and raise their events; no layout, rendering or input routing. Plain; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>Number of listeners added at run time (the stand-in keeps no persistent ones).</summary>
        public int GetPersistentEventCount() { return 0; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public int resizeTextMaxSize { get; set; } = 40;
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>For the host: a click as the event system would deliver it (only when active and interactable).</summary>
        public void Click()
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;
        ToggleGroup toggleGroup;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Setting a new value raises onValueChanged; in a group, turning one on turns the others off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (on && toggleGroup != null && !toggleGroup.allowSwitchOff)
                {
                    foreach (Toggle t in toggleGroup.toggles.ToArray())
                    {
                        if (t != this)
                        {
                            t.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(on);
            }
        }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                toggleGroup?.toggles.Add(this);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string value = "";

        public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();
        public Text textComponent { get; set; }

        public string text
        {
            get { return value; }
            set
            {
                string v = value ?? "";
                if (this.value == v)
                {
                    return;
                }
                this.value = v;
                if (textComponent != null)
                {
                    textComponent.text = v;
                }
                onValueChange.Invoke(v);
            }
        }
    }

    /// <summary>Holds the normalized scroll position (not clamped, as elastic scrolling can overshoot) and raises onValueChanged.</summary>
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        Vector2 normalized;

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return normalized; }
            set
            {
                if (normalized.x == value.x && normalized.y == value.y)
                {
                    return;
                }
                normalized = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return normalized.x; }
            set { normalizedPosition = new Vector2(value, normalized.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return normalized.y; }
            set { normalizedPosition = new Vector2(normalized.x, value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { velocity = Vector2.zero; }
    }
}
