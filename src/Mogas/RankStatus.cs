namespace Welrinor.Mogas.API
{
    /// <summary>
    /// How a player's rank moved between two refreshes of the same leaderboard.
    /// </summary>
    public enum RankStatus
    {
        UNKNOWN,
        NO_CHANGE,
        UP,
        DOWN
    }
}
