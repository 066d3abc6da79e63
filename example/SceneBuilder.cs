using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's scene loading: makes objects and sets serialized fields, as Unity does from a scene file.
/// </summary>
public static class SceneBuilder
{
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A child object with the component; its serialized references are filled with new objects.
    /// </summary>
    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        var component = Child(parent, name, active).AddComponent<T>();
        Fill(component);
        return component;
    }

    public static void Set(object target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)Field(target.GetType(), field).GetValue(target);
    }

    /// <summary>
    /// Every serialized GameObject or component reference still empty gets a new child object named after the field,
    /// and every empty sprite a blank placeholder of that name (missing art); serializable plain classes are made and
    /// filled the same way, as Unity's serializer makes them.
    /// </summary>
    public static void Fill(Component component)
    {
        Fill(component, component.gameObject);
    }

    static void Fill(object target, GameObject owner)
    {
        for (var type = target.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var value = field.GetValue(target);
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false) || value as UnityEngine.Object != null) continue;
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(target, Child(owner, field.Name));
                }
                else if (field.FieldType == typeof(Sprite))
                {
                    field.SetValue(target, new Sprite(field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                {
                    var child = Child(owner, field.Name);
                    field.SetValue(target, child.GetComponent(field.FieldType) ?? child.AddComponent(field.FieldType));
                }
                else if (field.FieldType.IsClass && field.FieldType.IsSerializable && field.FieldType.GetConstructor(Type.EmptyTypes) != null
                    && !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(field.FieldType))
                {
                    value = value ?? Activator.CreateInstance(field.FieldType);
                    Fill(value, owner);
                    field.SetValue(target, value);
                }
            }
        }
    }

    static FieldInfo Field(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field;
        }
        throw new MissingFieldException(name);
    }
}
