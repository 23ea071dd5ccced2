using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
    public static class WelrinorRandom
    {
        /// <summary>One of the given items; default(T) when there are none.</summary>
        public static T pickRandom<T>(params T[] items)
        {
            if (items == null || items.Length == 0)
            {
                return default(T);
            }
            return items[Random.Range(0, items.Length)];
        }

        public static T pickRandom<T>(List<T> items)
        {
            if (items == null || items.Count == 0)
            {
                return default(T);
            }
            return items[Random.Range(0, items.Count)];
        }

        /// <summary>True with the given chance in percent.</summary>
        public static bool getRandomWeightageBool(int percent)
        {
            return Random.Range(0, 100) < percent;
        }
    }
}
