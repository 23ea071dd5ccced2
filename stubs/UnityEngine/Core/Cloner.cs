// Stand-in for the Unity engine: Instantiate; clones objects with their children and components, pointing references
// inside the original at their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original is null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source is null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, asset, map);
                asset.m_Name = original.m_Name + "(Clone)";
                return asset;
            }
            Engine.BeginBuild();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            }
            clone.m_Name = source.m_Name + "(Clone)";
            Engine.SetScene(clone, Engine.creationScene);
            if (parent is object)
                clone.m_Transform.SetParent(parent, worldSpace && !position.HasValue);
            if (position.HasValue)
            {
                clone.m_Transform.position = position.Value;
                clone.m_Transform.rotation = rotation.Value;
            }
            Engine.Sync(clone);
            Engine.EndBuild();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.m_Name);
            go.m_Active = source.m_Active;
            go.tag = source.tag;
            map[source] = go;
            RectTransform from = source.m_Transform, to = go.m_Transform;
            map[from] = to;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.pivot = from.pivot;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b)
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                Engine.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.m_Children)
            {
                GameObject childCopy = CloneTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = to;
                to.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        // Copies the fields declared below the engine's base classes (Object, Component, Behaviour, MonoBehaviour).
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                // Unlike Unity, which copies only serialized fields, this copies every instance
                // field, including private and non-serialized ones.
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, Copy(f.GetValue(from), f.GetValue(to), map));
            }
        }

        static object Copy(object value, object fresh, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Type t = value.GetType();
            if (value is Object || value is string || t.IsValueType)
            {
                return value;
            }
            if (value is Delegate d)
            {
                // Unity serializes no plain delegates, so its clone keeps the field's initial
                // value; here each listener is carried over and rebound.
                return Rebind(d, map);
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), null, map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[value] = list;
                foreach (object item in (IList)value)
                    list.Add(Copy(item, null, map));
                return list;
            }
            if (Placeholders.IsPlainSerializable(t) || t.IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            // Any other reference keeps the clone's own initial object, or shares the original's
            // object when that initial value is null; Unity would leave such an unserialized field
            // at its initial value, null included.
            return fresh ?? value;
        }

        // Listeners bound to a component inside the original, or closures capturing such references, are bound to the clone.
        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object target = part.Target;
                bool closure = target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false);
                object newTarget = target is Object || closure ? Copy(target, null, map) : target;
                result = Delegate.Combine(result, ReferenceEquals(newTarget, target) ? part : Delegate.CreateDelegate(part.GetType(), newTarget, part.Method));
            }
            return result;
        }
    }
}
