// Stand-in for Unity's Gradient: linear blend between colour keys and between alpha keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// Public arrays, so changing one element changes the gradient; Unity's colorKeys and
        /// alphaKeys hand out copies instead.
        /// </summary>
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys.Length > 0)
            {
                int i = Segment(time, colorKeys.Length, k => colorKeys[k].time, out float t);
                c = Color.Lerp(colorKeys[i].color, colorKeys[Math.Min(i + 1, colorKeys.Length - 1)].color, t);
            }
            if (alphaKeys.Length > 0)
            {
                int i = Segment(time, alphaKeys.Length, k => alphaKeys[k].time, out float t);
                c.a = Mathf.Lerp(alphaKeys[i].alpha, alphaKeys[Math.Min(i + 1, alphaKeys.Length - 1)].alpha, t);
            }
            return c;
        }

        // Index of the key at or before time and the blend towards the next key.
        private static int Segment(float time, int count, Func<int, float> keyTime, out float t)
        {
            t = 0f;
            if (time <= keyTime(0)) return 0;
            for (int i = 0; i < count - 1; i++)
            {
                if (time <= keyTime(i + 1))
                {
                    t = Mathf.InverseLerp(keyTime(i), keyTime(i + 1), time);
                    return i;
                }
            }
            return count - 1;
        }
    }
}
