// Stand-in for the Unity engine: the world (objects, scenes), the messages Unity sends and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const int NoScene = -1, DontDestroyScene = -2, PrefabScene = -3;
        /// <summary>
        /// Every Frame passes this same step to Time.Advance, whatever real time went by, so 60
        /// frames make one second; Unity's frame times follow the real clock.
        /// </summary>
        internal const float FrameStep = 1f / 60f;

        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
        }

        sealed class PendingLoad
        {
            public int index;
            public AsyncOperation op;
        }

        /// <summary>
        /// Only these nine messages are ever sent; Unity also sends others, such as FixedUpdate and
        /// OnGUI, which no component receives here.
        /// </summary>
        enum Msg { Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy, OnApplicationPause, OnApplicationQuit }

        static readonly string[] s_MsgNames = Enum.GetNames(typeof(Msg));
        static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();

        internal static int nextId;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<PendingLoad> s_Loads = new List<PendingLoad>();

        internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        internal static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int activeScene = NoScene;
        internal static int creationScene = NoScene;
        static bool s_InFrame;

        // While building (scene, prefab, Instantiate, AddComponent) Awake/OnEnable wait until the build is complete.
        static int s_BuildDepth;
        static readonly List<Component> s_PendingFill = new List<Component>();
        static readonly List<GameObject> s_PendingSync = new List<GameObject>();

        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                    c.m_Destroyed = true;
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            s_Loads.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            prefabBuilders.Clear();
            prefabs.Clear();
            s_PendingFill.Clear();
            s_PendingSync.Clear();
            s_BuildDepth = 0;
            s_InFrame = false;
            activeScene = creationScene = NoScene;
        }

        internal static void BeginBuild() => s_BuildDepth++;

        internal static void EndBuild()
        {
            if (s_BuildDepth == 1)
            {
                for (int i = 0; i < s_PendingFill.Count; i++)
                    Placeholders.Fill(s_PendingFill[i], s_PendingFill[i], 0);
                s_PendingFill.Clear();
            }
            if (--s_BuildDepth > 0)
                return;
            GameObject[] pending = s_PendingSync.ToArray();
            s_PendingSync.Clear();
            foreach (GameObject go in pending)
                SyncTree(go);
        }

        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return go.m_Transform;
            BeginBuild();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (required != null && go.GetComponent(required) is null)
                        AddComponent(go, required, fill);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            components.Add(c);
            if (fill)
                s_PendingFill.Add(c);
            s_PendingSync.Add(go);
            EndBuild();
            return c;
        }

        internal static void SetScene(GameObject go, int scene)
        {
            go.m_Scene = scene;
            foreach (Transform child in go.m_Transform.m_Children)
                SetScene(child.m_GameObject, scene);
        }

        // Runs Awake/OnEnable/OnDisable so each component matches the activity of its object (and the subtree).
        internal static void Sync(GameObject go)
        {
            if (s_BuildDepth > 0)
            {
                s_PendingSync.Add(go);
                return;
            }
            SyncTree(go);
        }

        static void SyncTree(GameObject go)
        {
            if (go.m_Destroyed)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed)
                    continue;
                if (go.activeInHierarchy && !c.m_Awoken)
                {
                    c.m_Awoken = true;
                    Send(c, Msg.Awake);
                }
                bool active = go.activeInHierarchy && !c.m_Destroyed;
                if (c is Behaviour b)
                {
                    bool live = active && b.m_Enabled && c.m_Awoken;
                    if (live != b.m_Live)
                    {
                        b.m_Live = live;
                        Send(c, live ? Msg.OnEnable : Msg.OnDisable);
                    }
                }
                if (!go.activeInHierarchy && c is MonoBehaviour mb)
                    StopCoroutines(co => co.m_Owner == mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                SyncTree(child.m_GameObject);
        }

        static MethodInfo[] MessagesOf(Type type)
        {
            MethodInfo[] found;
            if (s_Messages.TryGetValue(type, out found))
            {
                return found;
            }
            found = new MethodInfo[s_MsgNames.Length];
            for (int i = 0; i < found.Length; i++)
            {
                int argc = i == (int)Msg.OnApplicationPause ? 1 : 0;
                for (Type t = type; found[i] == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    found[i] = FindDeclared(t, s_MsgNames[i], argc);
            }
            s_Messages[type] = found;
            return found;
        }

        static MethodInfo FindDeclared(Type t, string name, int argc)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name == name && m.GetParameters().Length == argc && !m.IsAbstract)
                {
                    return m;
                }
            }
            return null;
        }

        // Finds an instance method by name in the type or its bases, whatever its access.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            MethodInfo m = null;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = FindDeclared(t, name, argc);
            return m;
        }

        static object Send(Component c, Msg msg, params object[] args)
        {
            MethodInfo m = MessagesOf(c.GetType())[(int)msg];
            return m == null ? null : Call(c, m, args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static IEnumerable<Object> FindLive(Type type, bool includeAll)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.m_Destroyed || !(includeAll || go.activeInHierarchy))
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed)
                return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                        Disable(c);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c.m_Awoken && !c.m_Destroyed)
                            Send(c, Msg.OnDestroy);
                    }
                }
                if (go.m_Transform.m_Parent is object)
                    go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components)
                        Kill(c);
                }
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component comp)
            {
                Disable(comp);
                if (comp.m_Awoken)
                    Send(comp, Msg.OnDestroy);
                comp.m_GameObject.m_Components.Remove(comp);
                Kill(comp);
            }
            else
                obj.m_Destroyed = true;
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.m_Live)
            {
                b.m_Live = false;
                Send(c, Msg.OnDisable);
            }
        }

        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(co => co.m_Owner == mb);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                CollectTree(child.m_GameObject, tree);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
            {
                if (match(co))
                    co.m_Done = true;
            }
        }

        // Runs the coroutine until its next wait; a yielded enumerator runs nested, its caller resumes when it ends.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                    return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    co.m_Done = co.m_Stack.Count == 0;
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = wait;
                co.m_LastFrame = Time.s_FrameCount;
                if (wait is WaitForSeconds w)
                    co.m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            bool eof = co.m_Wait is WaitForEndOfFrame;
            if (co.m_Done || eof != endOfFrame || (!eof && co.m_LastFrame == Time.s_FrameCount))
            {
                return false;
            }
            if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
            {
                co.m_Done = true;
                return false;
            }
            if (co.m_Wait is WaitForSeconds)
                return Time.s_Time + 1e-5 >= co.m_WaitUntil;
            if (co.m_Wait is Coroutine other)
                return other.m_Done;
            if (co.m_Wait is AsyncOperation op)
                return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (Ready(co, endOfFrame))
                    Step(co);
            }
            coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.s_Time + 1e-5 < entry.time)
                    continue;
                invokes.Remove(entry);
                MethodInfo m = FindMethod(entry.owner.GetType(), entry.method, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.");
                else
                    Call(entry.owner, m, new object[0]);
            }
        }

        static void Each(Msg msg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.m_Live && c.m_Started && !c.m_Destroyed)
                    Send(c, msg);
            }
        }

        internal static void Frame()
        {
            s_InFrame = true;
            Time.Advance(FrameStep);
            Input.NextFrame();
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.m_Live && !c.m_Started && !c.m_Destroyed)
                {
                    c.m_Started = true;
                    if (Send(c, Msg.Start) is IEnumerator routine && c is MonoBehaviour mb)
                        StartCoroutine(mb, routine, "Start");
                }
            }
            Each(Msg.Update);
            RunCoroutines(false);
            RunInvokes();
            Host.RaiseFrame();
            Each(Msg.LateUpdate);
            RunCoroutines(true);
            // Objects destroyed with a delay go after the end-of-frame coroutines above; Unity
            // destroys them after the Update loop, before rendering, and so before
            // WaitForEndOfFrame resumes.
            foreach (KeyValuePair<Object, double> pair in destroys.ToArray())
            {
                if (Time.s_Time + 1e-5 >= pair.Value)
                {
                    destroys.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
            objects.RemoveAll(go => go.m_Destroyed);
            components.RemoveAll(c => c.m_Destroyed);
            s_InFrame = false;
            foreach (PendingLoad load in s_Loads.ToArray())
            {
                // An async load asked for during a frame finishes at the end of that same frame,
                // and one asked for outside a frame finishes at the end of the next; in Unity such
                // loads can take several later frames.
                if (load.op.allowSceneActivation)
                {
                    s_Loads.Remove(load);
                    LoadNow(load.index);
                    load.op.Complete();
                }
                else
                    load.op.progress = 0.9f;
            }
            PlayerPrefs.Flush();
        }

        // A load asked for during a frame happens at its end; a plain load asked for by the host happens at once.
        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (!sceneBuilders.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            // Unity never finishes a plain LoadScene before the call returns, only in the next
            // frame; here a call made outside Frame loads at once.
            if (!async && !s_InFrame)
            {
                LoadNow(index);
                op.Complete();
            }
            else
            {
                s_Loads.Add(new PendingLoad { index = index, op = op });
            }
            return op;
        }

        static void LoadNow(int index)
        {
            int previous = activeScene;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.m_Transform.m_Parent is null && go.m_Scene != DontDestroyScene && go.m_Scene != PrefabScene)
                    DestroyNow(go);
            }
            objects.RemoveAll(go => go.m_Destroyed);
            components.RemoveAll(c => c.m_Destroyed);
            activeScene = creationScene = index;
            BeginBuild();
            try
            {
                sceneBuilders[index]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            EndBuild();
            try
            {
                SceneManager.RaiseLoaded(new Scene(previous), new Scene(index));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static GameObject BuildPrefab(string path)
        {
            int scene = creationScene;
            creationScene = PrefabScene;
            BeginBuild();
            GameObject prefab = null;
            try
            {
                prefab = prefabBuilders[path]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (prefab is object)
                SetScene(prefab, PrefabScene);
            EndBuild();
            creationScene = scene;
            return prefab;
        }

        internal static void Broadcast(bool quit, bool paused)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                {
                    if (quit)
                        Send(c, Msg.OnApplicationQuit);
                    else
                        Send(c, Msg.OnApplicationPause, paused);
                }
            }
        }
    }
}
