using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// Calls WelrinorUpdate of every enabled WelrinorUpdater once a frame.
    /// </summary>
    public class WelrinorUpdateManager : WelrinorSingleton<WelrinorUpdateManager>
    {
        private readonly List<WelrinorUpdater> updaters = new List<WelrinorUpdater>();

        public void Add(WelrinorUpdater updater)
        {
            if (!updaters.Contains(updater))
            {
                updaters.Add(updater);
            }
        }

        public void Remove(WelrinorUpdater updater)
        {
            updaters.Remove(updater);
        }

        private void Update()
        {
            // A copy, since an update may enable or disable updaters.
            foreach (WelrinorUpdater updater in updaters.ToArray())
            {
                if (updater != null && updater.isActiveAndEnabled)
                {
                    updater.RunUpdate();
                }
            }
        }
    }
}
