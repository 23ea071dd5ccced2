/*
 * Extension helpers used across the game: reversing strings, case-insensitive enum parsing,
 * countdown-style time formatting, and random picking and in-place shuffling of arrays.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Extension methods on system types used across the game.
/// </summary>
public static class CommonExtensions
{
    public static string Reverse(this string text)
    {
        char[] chars = text.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    public static T ToEnum<T>(this string value)
    {
        // Parsing ignores case; a name that matches no member throws instead of returning a
        // default.
        return (T)Enum.Parse(typeof(T), value, true);
    }

    /// <summary>"1d 02:03:04" with days, else "02:03:04", or "03:04" under an hour.</summary>
    public static string ToWelrinorString(this TimeSpan span)
    {
        // Each branch tests the whole span, not one part of it. For example, 25 hours has
        // TotalDays ≥ 1 and prints "1d 01:00:00".
        if (span.TotalDays >= 1)
        {
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", span.Days, span.Hours, span.Minutes, span.Seconds);
        }
        if (span.TotalHours >= 1)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
        }
        return string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
    }

    public static T pickRandom<T>(this T[] items)
    {
        return Welrinor.WelrinorRandom.pickRandom(items);
    }

    /// <summary>Shuffles the array in place.</summary>
    public static void Shuffle<T>(this T[] items)
    {
        for (int i = items.Length - 1; i > 0; i--)
        {
            // Integer Range excludes its upper bound, so j falls in 0..i and an element may stay
            // where it is.
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = items[i];
            items[i] = items[j];
            items[j] = swap;
        }
    }
}
