// Stand-in for the Unity player itself: the API the example and the tests use to build scenes and prefabs and run frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>The app's id, a player setting of the build.</summary>
        public static string Identifier { get; set; }

        public static List<string> OpenedUrls { get; } = new List<string>();

        // True once the game (Application.Quit) or the host (Quit) ended the application.
        public static bool QuitRequested { get; private set; }

        public static int ActiveSceneIndex => Engine.activeScene;

        // Raised once per frame after Update (for stand-ins that need driving).
        public static event Action OnFrame;

        // Throws the whole world away without messages, clears registries and engine state, time to 0,
        // and takes PlayerPrefs from the given folder.
        public static void Reset(string persistentDataPath)
        {
            PlayerPrefs.Flush();
            Engine.Clear();
            Resources.s_Cache.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            SceneManager.Reset();
            OpenedUrls.Clear();
            QuitRequested = false;
            SystemLanguage = SystemLanguage.English;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            Engine.sceneNames[buildIndex] = name;
            Engine.sceneBuilders[buildIndex] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.prefabBuilders[path] = build;
            Engine.prefabs.Remove(path);
        }

        // The prefab registered under path, built once (inactive, outside the scenes); null when none is registered.
        public static GameObject GetPrefab(string path)
        {
            GameObject prefab;
            if (!Engine.prefabs.TryGetValue(path, out prefab) || prefab.m_Destroyed)
            {
                prefab = Engine.prefabBuilders.ContainsKey(path) ? Engine.BuildPrefab(path) : null;
                if (prefab is object)
                    Engine.prefabs[path] = prefab;
            }
            return prefab;
        }

        public static void Frame() => Engine.Frame();

        // Runs frames until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            double end = Time.s_Unscaled + seconds - 1e-6;
            while (Time.s_Unscaled < end)
                Engine.Frame();
        }

        // Runs frames until cond holds (checked before each frame); false if maxSeconds of unscaled time passed first.
        public static bool RunUntil(Func<bool> cond, float maxSeconds)
        {
            double end = Time.s_Unscaled + maxSeconds - 1e-6;
            while (!cond())
            {
                if (Time.s_Unscaled >= end)
                {
                    return false;
                }
                Engine.Frame();
            }
            return true;
        }

        public static void PressKey(KeyCode key) => Input.s_Queued.Add(key);

        // Turns the device: the screen takes the given size.
        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Pause(bool paused) => Engine.Broadcast(false, paused);

        public static void Quit()
        {
            if (!QuitRequested)
            {
                QuitRequested = true;
                Engine.Broadcast(true, false);
                PlayerPrefs.Flush();
            }
        }

        // Live GameObjects in the loaded scenes, DontDestroyOnLoad ones included, prefabs not.
        public static IEnumerable<GameObject> AllObjects() => Engine.objects.FindAll(go => !go.m_Destroyed && go.m_Scene != Engine.PrefabScene);

        internal static void RaiseFrame()
        {
            try
            {
                OnFrame?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
