using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// Small timed UI helpers; ButtonInteractable locks a button out for a while after a tap.
    /// </summary>
    public class WelrinorTween : WelrinorSingleton<WelrinorTween>
    {
        public void ButtonInteractable(Button button, float time)
        {
            button.interactable = false;
            StartCoroutine(EnableAfter(button, time));
        }

        private IEnumerator EnableAfter(Button button, float time)
        {
            yield return new WaitForSeconds(time);
            if (button != null)
            {
                button.interactable = true;
            }
        }
    }
}
