using UnityEngine;

namespace Welrinor
{
    /// <summary>Lives in its scene and goes with it.</summary>
    public abstract class WelrinorSingletonScene<T> : WelrinorSingletonBase<T> where T : MonoBehaviour
    {
        protected override bool KeepAcrossScenes
        {
            get { return false; }
        }
    }
}
