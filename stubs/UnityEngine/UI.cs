// Stand-in for the Unity engine API (UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.UI): uGUI components that hold state and raise their events; no layout, rendering or input routing. Also the editor's UnityEventTools, with which the host wires a scene's persistent listeners. Plain; not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { unityEvent.persistent.Add(call); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>Listeners set in the scene: called first, kept by RemoveAllListeners and by Instantiate.</summary>
        internal readonly List<UnityAction> persistent = new List<UnityAction>();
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
            foreach (UnityAction call in persistent.Concat(listeners).ToArray())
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
            // Unlike Unity, whose UnityEvent<T0> also calls the persistent listeners before the
            // runtime ones, this stub calls only the listeners added with AddListener.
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
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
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
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Setting a new value raises onValueChanged.</summary>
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
                onValueChanged.Invoke(on);
            }
        }
    }

    public class InputField : Selectable
    {
        string value = "";

        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    /// <summary>Holds the normalized scroll position (not clamped, as elastic scrolling can overshoot) and raises onValueChanged.</summary>
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        Vector2 normalized;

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
                // Here the setter only stores the value and fires the event at once; Unity's
                // setter moves the content, and its ScrollRect raises onValueChanged from
                // LateUpdate when the view has moved.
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
        /// <summary>
        /// Unity's OnEndDrag only ends the drag and keeps the velocity for inertia; this stub
        /// zeroes it.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) { velocity = Vector2.zero; }
    }
}
