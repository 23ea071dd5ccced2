/*
 * Tracks a rolling history of per-level skill scores and turns it into a random ball adjustment.
 * AddCurrentLevelSkill compares balls used against the level average, maps the percentage to a
 * skill from -2 to 2, appends it to a queue capped at ConsideredLevels and saves it to
 * ObscuredPrefs. GetProfilingBalls takes a weighted average of the queue that favours recent
 * entries, picks the matching style and draws a value from its scaled interval. Initialize must
 * run first, since it loads the queue and builds both tables.
 */
namespace Welrinor
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    public class WelrinorDifficultyProfiling : WelrinorSingleton<WelrinorDifficultyProfiling>
    {
        private const string ObscuredPresKey = "WelrinorDifficultyProfiling.SkillPatternA";
        public enum PlaySkill
        {
            VERY_WEAK = -2,
            WEAK = -1,
            NORMAL = 0,
            STRONG = 1,
            VERY_STRONG = 2
        };
        struct DifficultyStyle
        {
            public PlaySkill PlaySkill;
            public int MinBalls;
            public int MaxBalls;
            public float Multiplier;
            internal DifficultyStyle(PlaySkill playSkill, int minBalls, int maxBalls, float multiplier)
            {
                PlaySkill = playSkill;
                MinBalls = minBalls;
                MaxBalls = maxBalls;
                Multiplier = multiplier;
            }
        }
        Dictionary<int, float> SkillToBallPercentage = new Dictionary<int, float>();
        List<DifficultyStyle> DifficultyConfig;
        public Queue<int> SkillSet;
        public int ConsideredLevels = 100;

        internal void Initialize()
        {
            // The stored queue is loaded, or an empty one is used as the default.
            SkillSet = WelrinorJsonConvert.DeserializeObscuredPrefs(ObscuredPresKey, new Queue<int>());

            DifficultyConfig = new List<DifficultyStyle>() {
                new DifficultyStyle(PlaySkill.VERY_WEAK, 8,  16, 0.01f),
                new DifficultyStyle(PlaySkill.WEAK,      5,  9,  0.013f),
                new DifficultyStyle(PlaySkill.NORMAL,    0,  4,  0.015f),
                new DifficultyStyle(PlaySkill.STRONG,    -4, 0,  0.013f),
                new DifficultyStyle(PlaySkill.VERY_STRONG, -10, -4, 0.01f),
            };
            // Each value is the minimum percentage for its key; GetCurrentSkill takes the smallest
            // key whose threshold the percentage reaches.
            SkillToBallPercentage = new Dictionary<int, float> {
                { -2, 10}, // -2 for profiling-balls >= 10%
                { -1, 5 }, // -1 for profiling-balls >= 5% but < 10%
                {  0, 0 }, //  0 for profiling-balls >= 0% but < 5%
                {  1, -5}, //  1 for profiling-balls >= -5% but < 0%
                {  2, -10} //  2 for profiling-balls < -5%
            };
        }
        private void SavePlayerSkillSet()
        {
            // The whole queue is serialized to JSON and stored under one key after every add.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(ObscuredPresKey, WelrinorJsonConvert.Serialize(SkillSet));
        }
        Interval GetProfilingBallsInterval(int avgBalls)
        {
            var playerSkill = CalculateCummulativeSkill();
            // The skill is clamped to -2..2, so Find always hits one of the five entries.
            var currentPlayerDifficultyStyle = DifficultyConfig.Find(x => x.PlaySkill == playerSkill);

            // Bounds are avgBalls × bound × multiplier: with avgBalls 100 and NORMAL (0, 4, 0.015)
            // the interval is 0 to 6.
            return new Interval(
                                avgBalls * currentPlayerDifficultyStyle.MinBalls * currentPlayerDifficultyStyle.Multiplier,
                                avgBalls * currentPlayerDifficultyStyle.MaxBalls * currentPlayerDifficultyStyle.Multiplier
                                );
        }
        public int GetProfilingBalls(int avgBalls)
        {
            return GetProfilingBallsInterval(avgBalls).PickRandom();
        }
        public void AddCurrentLevelSkill(int avgBalls, int ballsUsed)
        {
            // Once the queue holds ConsideredLevels entries (100 by default), the oldest is
            // dropped so only recent levels count.
            if (SkillSet.Count >= ConsideredLevels)
                SkillSet.Dequeue();
            SkillSet.Enqueue(GetCurrentSkill(avgBalls, ballsUsed));
            SavePlayerSkillSet();
        }
        private int GetCurrentSkill(int avgBalls, int ballsUsed)
        {
            // Example: avgBalls 20 and ballsUsed 23 give 15%, which reaches the 10 threshold, so
            // the skill is -2; -7% reaches only -10, giving 2. With avgBalls 0, positive ballsUsed
            // gives infinity and skill -2.
            float percentage = ((float)ballsUsed - (float)avgBalls) / (float)avgBalls * 100;
            int skill = int.MaxValue;
            foreach (var item in SkillToBallPercentage)
            {
                if (percentage >= item.Value && skill > item.Key)
                    skill = item.Key;
            }
            // No threshold matched, as below -10% or for a NaN percentage when both counts are
            // zero, so the skill falls back to 2.
            if (skill == int.MaxValue)
                skill = (int)PlaySkill.VERY_STRONG;
            return skill;
        }

        private PlaySkill CalculateCummulativeSkill()
        {
            // With no history the player counts as NORMAL.
            if (SkillSet == null || SkillSet.Count == 0)
            {
                return PlaySkill.NORMAL;
            }

            // Weights rise 1, 2, 3 from oldest to newest: entries [-2, 0, 2] give (-2 + 0 + 6) / 6
            // ≈ 0.67, which rounds to 1 (STRONG).
            float weightedSum = 0;
            int weight = 1;
            int division = 0;
            foreach (var item in SkillSet)
            {
                weightedSum = weightedSum + (item * weight);
                division += weight;
                weight++;
            }

            int result = Mathf.RoundToInt(weightedSum / division);
            return (PlaySkill)Mathf.Clamp(result, (int)PlaySkill.VERY_WEAK, (int)PlaySkill.VERY_STRONG);
        }
    }
}
