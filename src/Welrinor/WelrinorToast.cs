/*
 * Shows a message panel that hides itself after duration seconds, and each new message restarts
 * that timer. ShowWelrinor also shows the host object, while Show hides it.
 */
using System.Collections;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// A short message shown over the screen for a while; ShowWelrinor shows it with the host
    /// character. A new message replaces the one shown.
    /// </summary>
    public class WelrinorToast : WelrinorSingletonSafe<WelrinorToast>
    {
        public GameObject panel;
        public WelrinorText message;
        public GameObject host;

        private Coroutine hiding;

        public bool IsVisible
        {
            get { return panel.activeSelf; }
        }

        protected override void Awake()
        {
            base.Awake();
            // The panel starts hidden, so IsVisible stays false until the first message.
            panel.SetActive(false);
        }

        public void Show(string text, float duration = 2f)
        {
            Open(text, duration, false);
        }

        public void ShowWelrinor(string text, float duration)
        {
            Open(text, duration, true);
        }

        private void Open(string text, float duration, bool withHost)
        {
            message.Set(text);
            host.SetActive(withHost);
            panel.SetActive(true);
            // This stops the old timer so it cannot hide a newer message early. For example, a 2 s
            // message followed at 1.5 s by another 2 s message keeps the panel up until 3.5 s.
            if (hiding != null)
            {
                StopCoroutine(hiding);
            }
            hiding = StartCoroutine(HideAfter(duration));
        }

        private IEnumerator HideAfter(float duration)
        {
            yield return new WaitForSeconds(duration);
            // Clearing hiding lets the next Open skip stopping a coroutine that has already ended.
            hiding = null;
            panel.SetActive(false);
        }
    }
}
