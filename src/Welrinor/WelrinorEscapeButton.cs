/*
 * Button that registers with WelrinorEscape while enabled and, when escaped, clicks itself through
 * its normal listeners.
 */
namespace Welrinor
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class WelrinorEscapeButton : WelrinorButtonInteractable, IEscape
    {
        private const float DISABLE_ESCAPE_TIME = 2f;

        void IEscape.Escaped()
        {
            // Escape is ignored while the button is not interactable.
            if (this.IsInteractable)
            {
                this.FireClick();
            }
        }
        private void OnEnable()
        {
            base.OnEnable();
            WelrinorSingleton<WelrinorEscape>.Instance.Add(this);
        }

        private void OnDisable()
        {
            base.OnDisable();
            // Skipped when no WelrinorEscape instance exists.
            if (WelrinorSingleton<WelrinorEscape>.HasInstance)
            {
                WelrinorSingleton<WelrinorEscape>.Instance.Remove(this);
            }
        }
    }
}
