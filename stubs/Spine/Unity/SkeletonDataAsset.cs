// Stand-in for the Spine runtime (a renderer): skeleton data naming its animations and their lengths.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public const float DefaultDuration = 1f;

        // Lengths in seconds by animation name; a name not listed lasts DefaultDuration.
        public readonly Dictionary<string, float> durations = new Dictionary<string, float>();

        // Set by a test to make only the names listed in durations valid.
        public bool onlyListedAnimations;

        // Null when the name is not an animation; with no data every non-empty name is one.
        public static Animation FindAnimation(SkeletonDataAsset data, string animationName)
        {
            if (string.IsNullOrEmpty(animationName) || data != null && data.onlyListedAnimations && !data.durations.ContainsKey(animationName))
            {
                return null;
            }
            return new Animation(animationName, data != null && data.durations.TryGetValue(animationName, out float length) ? length : DefaultDuration);
        }
    }
}
