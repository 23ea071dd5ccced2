namespace Welrinor
{
    /// <summary>
    /// What a social reward gives.
    /// </summary>
    public enum RewardType
    {
        GOLD,
        LIFE
    }
}
