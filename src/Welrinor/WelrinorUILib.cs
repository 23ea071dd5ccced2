using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Screen-shape helpers: 1 on a 16:9 phone, 0 on a 4:3 tablet, in between for other shapes.
    /// </summary>
    public static class WelrinorUILib
    {
        /// <summary>Extra space below the map, in world units.</summary>
        public const float MAP_OFFSET = 0.5f;

        private const float PHONE_ASPECT = 9f / 16f;
        private const float TABLET_ASPECT = 3f / 4f;

        private static float? lerpResolution;

        /// <summary>Computed once and kept, unless useCached is false.</summary>
        public static float GetMyLerpResolution(bool useCached = true)
        {
            if (!useCached || lerpResolution == null)
            {
                float aspect = Mathf.Min(Screen.width, Screen.height) / (float)Mathf.Max(Screen.width, Screen.height);
                lerpResolution = Mathf.InverseLerp(TABLET_ASPECT, PHONE_ASPECT, aspect);
            }
            return lerpResolution.Value;
        }

        /// <summary>The value for this screen between the tablet value and the phone value.</summary>
        public static float LerpResolution(int tabletValue, float phoneValue)
        {
            return Mathf.Lerp(tabletValue, phoneValue, GetMyLerpResolution());
        }

        public static Sprite SpriteFromTexture2d(this Texture2D texture)
        {
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
