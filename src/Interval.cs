using UnityEngine;

/// <summary>
/// A range of numbers from min to max.
/// </summary>
public class Interval
{
    public readonly float min;
    public readonly float max;

    public Interval(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// A random whole number in the range, e.g. 0..2.4 gives 0, 1 or 2.
    /// </summary>
    public int PickRandom()
    {
        return Mathf.RoundToInt(Random.Range(min, max));
    }
}
