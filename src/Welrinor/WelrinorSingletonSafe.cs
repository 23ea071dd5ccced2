using UnityEngine;

namespace Welrinor
{
    /// <summary>Kept across scene loads; used for the persistent UI singletons.</summary>
    public abstract class WelrinorSingletonSafe<T> : WelrinorSingletonBase<T> where T : MonoBehaviour
    {
        protected override bool KeepAcrossScenes
        {
            get { return true; }
        }
    }
}
