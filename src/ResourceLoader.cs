/*
 * GetAudio loads from the Music folder on every call and keeps nothing. GetObj looks in its cache
 * before Resources and stores a found prefab only when cache is true. When no prefab exists at the
 * path, it logs the path and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Loads music clips and prefabs from Resources; prefabs asked for with cache set are kept.
/// </summary>
public class ResourceLoader : WelrinorSingleton<ResourceLoader>
{
    private const string MUSIC_FOLDER = "Music/";

    private readonly Dictionary<string, GameObject> objCache = new Dictionary<string, GameObject>();

    public AudioClip GetAudio(string clipName)
    {
        return Resources.Load<AudioClip>(MUSIC_FOLDER + clipName);
    }

    public GameObject GetObj(string path, bool cache)
    {
        GameObject obj;
        // Once a path is cached, it is served from the cache even when cache is false.
        if (objCache.TryGetValue(path, out obj) && obj != null)
        {
            return obj;
        }
        obj = Resources.Load<GameObject>(path);
        if (obj == null)
        {
            WelrinorLog.Error("ResourceLoader: no prefab at " + path);
        }
        else if (cache)
        {
            objCache[path] = obj;
        }
        return obj;
    }
}
