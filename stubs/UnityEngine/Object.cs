// Stand-in for the Unity engine API (UnityEngine): Object, its destroy/instantiate/find rules and the prefab cloner. Plain; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool isDestroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && isDestroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t = 0f) { Host.QueueDestroy(obj, t); }
        /// <summary>
        /// allowDestroyingAssets is ignored here and the object is destroyed at once, whatever it
        /// is; Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

        /// <summary>Live objects of the type on active game objects (no assets, nothing inactive).</summary>
        public static Object FindObjectOfType(Type type) { List<Object> all = Host.FindObjects(type); return all.Count > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindObjects(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    /// <summary>Instantiate: copies a hierarchy and its serialized fields, remapping references into the copy.</summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;

        public static Object Clone(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Here an object with no game object gets a memberwise copy, so its reference-type
                // fields, such as arrays and lists, are shared with the original; Unity's
                // Instantiate copies the serialized data instead.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                }
            }
            root.name = source.name + "(Clone)";
            if (root.activeSelf)
            {
                Host.Activate(root);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            go.transform.CopyLocal(source.transform);
            go.transform.Attach(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!engine && (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serializable(f.FieldType, 0)))
                    {
                        continue;
                    }
                    f.SetValue(target, CopyValue(f.GetValue(source), map, engine, depth));
                }
            }
        }

        /// <summary>Types Unity's serializer keeps: primitives, strings, enums, engine objects and structs, [Serializable] classes, arrays and lists of those.</summary>
        static bool Serializable(Type t, int nesting)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && nesting == 0 && Serializable(t.GetElementType(), 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return nesting == 0 && Serializable(t.GetGenericArguments()[0], 1);
            }
            if (t.Assembly == Engine && t.IsValueType)
            {
                return true;
            }
            return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool engine, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, engine, depth), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, engine, depth));
                }
                return list;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                // Listeners added at run time are not serialized; those set in the scene are.
                var copy = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                copy.persistent.AddRange(unityEvent.persistent);
                return copy;
            }
            if (t.Assembly == Engine || t.Assembly == typeof(object).Assembly || (engine && !t.IsDefined(typeof(SerializableAttribute), false)))
            {
                return value;
            }
            if (depth >= 7)
            {
                return null;
            }
            object clone = t.IsValueType ? RuntimeHelpers.GetObjectValue(value) : (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
            CopyFields(value, clone, t, map, depth + 1);
            return clone;
        }
    }
}
