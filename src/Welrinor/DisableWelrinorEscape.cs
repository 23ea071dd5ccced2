/*
 * Registers itself with WelrinorEscape as an IEscape while enabled and removes itself when
 * disabled; its Escaped handler does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
    public class DisableWelrinorEscape : MonoBehaviour, IEscape
    {
        void IEscape.Escaped()
        {
        }

        void OnEnable()
        {
            WelrinorEscape.Instance.Add(this);
        }

        void OnDisable()
        {
            // Skips the removal when no WelrinorEscape instance exists.
            if (WelrinorSingleton<WelrinorEscape>.HasInstance)
            {
                WelrinorSingleton<WelrinorEscape>.Instance.Remove(this);
            }
        }
    }

}
