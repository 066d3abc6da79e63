// Stand-in for the Unity engine API (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour. Plain; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        Transform tr;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            Host.Track(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform { get { return tr; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Host.Track(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the [RequireComponent] types first, then sends Awake and OnEnable when active.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return tr;
            }
            if (type == typeof(RectTransform))
            {
                if (!(tr is RectTransform))
                {
                    var rect = new RectTransform();
                    rect.go = this;
                    rect.TakeOver(tr);
                    components[components.IndexOf(tr)] = rect;
                    tr = rect;
                }
                return tr;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                Host.Wake(mb);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        /// <summary>Depth first, this object first; inactive objects only with includeInactive.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.tr.children)
            {
                Collect(child.gameObject, type, includeInactive, found);
            }
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SetActive(bool value)
        {
            if (active == value || isDestroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was && !value)
            {
                Host.Deactivate(this, true);
            }
            else if (activeInHierarchy)
            {
                Host.Activate(this);
            }
        }

        /// <summary>Calls the named method on every MonoBehaviour of this (active) object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.isDestroyed)
                    {
                        received |= Host.Send(mb, methodName, value, value != null);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
        public Collider2D collider2D { get { return go.collider2D; } }
        public Renderer renderer { get { return go.renderer; } }

        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Changing it on an active MonoBehaviour sends OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && !isDestroyed)
                {
                    if (value)
                    {
                        Host.Enable(mb);
                    }
                    else
                    {
                        Host.Disable(mb);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object routine = Host.Call(this, methodName, value, value != null, out bool found);
            if (!found)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            }
            return routine is IEnumerator e ? Host.StartCoroutine(this, e, methodName) : null;
        }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { target = this, method = methodName, time = Time.time + time }); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }
    }
}
