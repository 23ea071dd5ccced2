/*
 * Turns WelrinorPivot values into RectTransform pivot vectors, where x runs from 0 at the left to
 * 1 at the right and y from 0 at the bottom to 1 at the top.
 */
using UnityEngine;

namespace Welrinor
{
    public static class WelrinorExtensions
    {
        public static bool IsNone(this WelrinorPivot pivot)
        {
            return pivot == WelrinorPivot.None;
        }

        /// <summary>The RectTransform pivot for the value; None gives the center.</summary>
        public static Vector2 ToVector2(this WelrinorPivot pivot)
        {
            // Center and None both fall through to the default and give (0.5, 0.5), so a caller
            // that must keep the prefab's pivot checks IsNone first.
            switch (pivot)
            {
                case WelrinorPivot.Top: return new Vector2(0.5f, 1f);
                case WelrinorPivot.Bottom: return new Vector2(0.5f, 0f);
                case WelrinorPivot.Left: return new Vector2(0f, 0.5f);
                case WelrinorPivot.Right: return new Vector2(1f, 0.5f);
                case WelrinorPivot.TopLeft: return new Vector2(0f, 1f);
                case WelrinorPivot.TopRight: return new Vector2(1f, 1f);
                case WelrinorPivot.BottomLeft: return new Vector2(0f, 0f);
                case WelrinorPivot.BottomRight: return new Vector2(1f, 0f);
                default: return new Vector2(0.5f, 0.5f);
            }
        }
    }
}
