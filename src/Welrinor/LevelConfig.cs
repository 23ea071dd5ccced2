/*
 * Legacy difficulty table. DifficultyStyle holds a ball range and multiplier per category and
 * scales that range by an average win ball count. WelrinorLevelsDifficultyConfig lazily builds
 * five fixed styles and looks one up by category.
 */
using System.Collections.Generic;

namespace Welrinor
{
    using Gamekit3D;
    using UnityEngine;
    using UnityEngine.Events;

    #region legacy

    public class DifficultyStyle
    {
        public DifficultyCategory category;
        public int minBalls;
        public int maxBalls;
        public float multiplier;

        public DifficultyStyle(DifficultyCategory category, int minBalls, int maxBalls, float multiplier)
        {
            this.category = category;
            this.minBalls = minBalls;
            this.maxBalls = maxBalls;
            this.multiplier = multiplier;
        }

        /// <summary>
        /// Both bounds share one factor: Easy (5, 9, 0.013) with avgWinBalls 100 gives factor 2.3
        /// and interval 11.5 to 20.7; negative bounds stay negative.
        /// </summary>
        public Interval GetRange(int avgWinBalls)
        {
            float factor = 1 + (multiplier * avgWinBalls);
            return new Interval(minBalls * factor, maxBalls * factor);
        }
    }

    public class WelrinorLevelsDifficultyConfig
    {
        private static List<DifficultyStyle> difficultyConfig;
        private static void Initialize()
        {
            // The list is built on the first GetStyle call and reused afterwards.
            if (difficultyConfig == null)
            {
                difficultyConfig = new List<DifficultyStyle>()
                {
                    new DifficultyStyle(DifficultyCategory.VeryEasy,   8,   16, 0.01f),
                    new DifficultyStyle(DifficultyCategory.Easy,       5,   9,  0.013f),
                    new DifficultyStyle(DifficultyCategory.Medium,     0,   4,  0.015f),
                    new DifficultyStyle(DifficultyCategory.Hard,      -4,   0,  0.013f),
                    new DifficultyStyle(DifficultyCategory.VeryHard,  -10, -4, 0.01f),
                };
            }
        }
        public static DifficultyStyle GetStyle(DifficultyCategory category)
        {
            Initialize();
            foreach (var style in difficultyConfig)
            {
                if (style.category == category)
                {
                    return style;
                }
            }
            // A category missing from the table is logged and returns null, so callers must handle
            // null.
            Debug.LogError("Cannot find category: [" + category + "]");
            return null;
        }
    }

    #endregion
}
