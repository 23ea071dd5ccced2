// Stand-in for the Unity engine: what a scene file would have filled in; serialized references left null get blank
// placeholders (child objects named after the field), strings are "", arrays and lists start empty.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        /// <summary>
        /// Filling stops three levels down in this stub, while Unity's serializer nests plain
        /// serializable classes up to ten levels deep.
        /// </summary>
        const int MaxDepth = 3;

        // Fills the serialized fields of target (a component, or a plain [Serializable] object inside one) declared by game code.
        internal static void Fill(object target, Component owner, int depth)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(f) && f.GetValue(target) == null)
                    {
                        object value = Make(f.FieldType, f.Name, owner, depth);
                        if (value != null)
                            f.SetValue(target, value);
                    }
                }
            }
        }

        static bool IsSerialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        internal static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object Make(Type type, string name, Component owner, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (depth >= MaxDepth || type.IsAbstract || type.IsInterface)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
                {
                    return null;
                }
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject child = new GameObject(name);
                    child.m_Transform.SetParent(owner.transform, false);
                    if (type == typeof(GameObject))
                    {
                        return child;
                    }
                    Component c = Engine.AddComponent(child, type, false);
                    Fill(c, c, depth + 1);
                    return c;
                }
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            if (IsPlainSerializable(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object plain = Activator.CreateInstance(type, true);
                Fill(plain, owner, depth + 1);
                return plain;
            }
            return null;
        }
    }
}
