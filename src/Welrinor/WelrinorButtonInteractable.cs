/*
 * Button base that adds an interactable property and programmatic clicks. After each click it
 * hands the button and time to WelrinorTween, unless stopInteractableToggle is set.
 */
namespace Welrinor
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class WelrinorButtonInteractable : WelrinorButtonBase
    {
        [Header("If you want to stop the interactable toggle"), Space, Tooltip("On false it Turns off the button for few seconds to stop repeated tap")]
        public bool stopInteractableToggle;
        public float time = 0.5f;

        /// <summary>
        /// Reads false and ignores writes while no Button is cached.
        /// </summary>
        public bool IsInteractable
        {
            get
            {
                if (this.button != null)
                {
                    return this.button.interactable;
                }
                return false;
            }
            set
            {
                if (this.button != null)
                {
                    this.button.interactable = value;
                }
            }
        }

        public void FireClick()
        {
            // Goes through the Button's listeners, so OnClick runs only while the button is
            // enabled and subscribed.
            this.button.onClick.Invoke();
        }

        protected new void OnEnable()
        {
            base.OnEnable();
            // Re-enabling makes the button interactable again, whatever state it was left in.
            this.IsInteractable = true;
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (WelrinorSingleton<WelrinorTween>.HasInstance && !this.stopInteractableToggle)
            {
                WelrinorSingleton<WelrinorTween>.Instance.ButtonInteractable(this.button, time);
            }
        }
    }
}
