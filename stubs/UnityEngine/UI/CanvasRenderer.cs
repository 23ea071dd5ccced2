// Stand-in for Unity's CanvasRenderer: keeps the alpha a Graphic's CrossFadeAlpha fades (worked out lazily from Time).
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        private float fromAlpha = 1f;
        private float toAlpha = 1f;
        private float fadeStart;
        private float fadeDuration;
        private bool fadeUnscaled;

        public float GetAlpha()
        {
            if (fadeDuration <= 0f)
            {
                return toAlpha;
            }
            float now = fadeUnscaled ? Time.unscaledTime : Time.time;
            return Mathf.Lerp(fromAlpha, toAlpha, (now - fadeStart) / fadeDuration);
        }

        /// <summary>
        /// Cancels any running fade, unlike Unity, where a CrossFadeAlpha tween keeps overwriting
        /// the alpha until it ends.
        /// </summary>
        public void SetAlpha(float alpha)
        {
            fromAlpha = toAlpha = alpha;
            fadeDuration = 0f;
        }

        internal void FadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fromAlpha = GetAlpha();
            toAlpha = alpha;
            fadeUnscaled = ignoreTimeScale;
            fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
            fadeDuration = duration;
        }
    }
}
