namespace Welrinor.Mogas.API
{
    /// <summary>
    /// One row of a tournament leaderboard as the server sends it.
    /// </summary>
    public class LeaderboardTuple
    {
        public string TourneyId { get; set; }
        public string PlayerId { get; set; }
        public int Score { get; set; }
        public string Country { get; set; }
        public PlayerData PlayerData { get; set; }
    }
}
