using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// A component whose WelrinorUpdate is driven by WelrinorUpdateManager while it is enabled.
    /// </summary>
    public class WelrinorUpdater : MonoBehaviour
    {
        protected void OnEnable()
        {
            WelrinorUpdateManager.Instance.Add(this);
        }

        protected void OnDisable()
        {
            if (WelrinorUpdateManager.HasInstance)
            {
                WelrinorUpdateManager.Instance.Remove(this);
            }
        }

        protected virtual void WelrinorUpdate()
        {
        }

        internal void RunUpdate()
        {
            WelrinorUpdate();
        }
    }
}
