using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Shared body of the three singleton kinds: one instance of T, found or created on first use.
    /// </summary>
    public abstract class WelrinorSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        /// <summary>Kept across scene loads (WelrinorSingleton, WelrinorSingletonSafe) or not (WelrinorSingletonScene).</summary>
        protected abstract bool KeepAcrossScenes { get; }

        protected bool IsMe()
        {
            return instance == this;
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
            }
            else if (instance != this)
            {
                // A duplicate (e.g. the scene holding it was loaded again) removes itself.
                Destroy(gameObject);
                return;
            }
            // Unity keeps only root objects across loads.
            if (KeepAcrossScenes && transform.parent == null)
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        public virtual void Initialize()
        {
        }

        protected virtual void Save()
        {
        }

        protected virtual void RefreshPause()
        {
        }

        protected virtual void OnApplicationPause(bool paused)
        {
            if (!IsMe())
            {
                return;
            }
            if (paused)
            {
                Save();
            }
            RefreshPause();
        }

        protected virtual void OnApplicationQuit()
        {
            if (IsMe())
            {
                Save();
            }
        }

        protected virtual void OnDestroy()
        {
            if (IsMe())
            {
                instance = null;
            }
        }
    }
}
