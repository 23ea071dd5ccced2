// Stand-in for the Unity engine: Resources folder; prefabs come from the host's builders, text from src/Resources files,
// any other asset is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_TextExtensions = { "", ".txt", ".csv", ".json", ".bytes", ".xml" };
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            GameObject prefab = Host.GetPrefab(path);
            if (prefab is object)
            {
                return prefab;
            }
            return LoadText(path);
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Object))
                return Load(path);
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = Host.GetPrefab(path);
                return systemTypeInstance == typeof(GameObject) ? prefab : prefab?.GetComponent(systemTypeInstance);
            }
            if (systemTypeInstance == typeof(TextAsset))
                return LoadText(path);
            // Any other non-abstract type gets a blank instance named after the path and cached
            // per type and path, where Unity gives null for an asset that does not exist; an
            // abstract type with nothing cached gives null.
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (!s_Cache.TryGetValue(key, out asset) && !systemTypeInstance.IsAbstract)
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = Path.GetFileName(path);
                s_Cache[key] = asset;
            }
            return asset;
        }

        static TextAsset LoadText(string path)
        {
            string key = "text:" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached))
                return (TextAsset)cached;
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = Path.GetFileName(path);
                    s_Cache[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Engine.FindLive(typeof(T), true))
                found.Add((T)o);
            foreach (Object o in s_Cache.Values)
            {
                if (o is T t && !found.Contains(t))
                    found.Add(t);
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is done at once and frees nothing, where Unity unloads unused assets
            // over later frames.
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
