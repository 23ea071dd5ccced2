/*
 * Its instance survives scene loads, because KeepAcrossScenes is true and the base Awake then
 * keeps root objects.
 */
using UnityEngine;

namespace Welrinor
{
    /// <summary>Kept across scene loads.</summary>
    public abstract class WelrinorSingleton<T> : WelrinorSingletonBase<T> where T : MonoBehaviour
    {
        protected override bool KeepAcrossScenes
        {
            get { return true; }
        }
    }
}
