// Stand-in for the Unity engine: a game object with its components, activity and place in a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal RectTransform m_Transform;
        internal bool m_Active = true;
        internal int m_Scene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name;
            m_Scene = Engine.creationScene;
            // Every game object gets a RectTransform in this stub, even one outside any UI,
            // whereas Unity gives a plain Transform and uses a RectTransform only on UI objects.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.objects.Add(this);
            Engine.Sync(this);
        }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => m_Active;

        public bool activeInHierarchy => !m_Destroyed && m_Scene != Engine.PrefabScene && ActiveChain;

        // Active ignoring whether the object lives in a scene (prefabs count as their own flags say).
        internal bool ActiveChain => m_Active && (m_Transform.m_Parent is null || m_Transform.m_Parent.m_GameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (m_Active != value)
            {
                m_Active = value;
                Engine.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType, true);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, list, includeInactive, false);
            return list.ToArray();
        }

        /// <summary>
        /// The walk up the parents returns components on inactive objects too, unlike Unity, which
        /// by default returns only components on active game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t is object; t = t.m_Parent)
            {
                T c = t.m_GameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive, bool selfOnly)
        {
            if (!includeInactive && !go.ActiveChain)
                return;
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                    list.Add(t);
            }
            if (!selfOnly)
            {
                foreach (Transform child in go.m_Transform.m_Children)
                    Collect(child.m_GameObject, list, includeInactive, false);
            }
        }

        static void CollectType(GameObject go, Type type, List<Component> list, bool includeInactive)
        {
            if (!includeInactive && !go.ActiveChain)
                return;
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    list.Add(c);
            }
            foreach (Transform child in go.m_Transform.m_Children)
                CollectType(child.m_GameObject, type, list, includeInactive);
        }

        // Finds an active object in the loaded scenes by name or by a "parent/child" path.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.activeInHierarchy && go.m_Name == parts[parts.Length - 1] && MatchesPath(go, parts, name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        static bool MatchesPath(GameObject go, string[] parts, bool fromRoot)
        {
            Transform t = go.m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.m_Parent)
            {
                if (t is null || t.m_GameObject.m_Name != parts[i])
                {
                    return false;
                }
            }
            return !fromRoot || t is null;
        }

    }
}
