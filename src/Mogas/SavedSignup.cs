namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The league the server placed a player in for one tournament.
    /// </summary>
    public class SavedSignup
    {
        public string TourneyId { get; set; }
        public string LeagueId { get; set; }
        public string PlayerId { get; set; }
    }
}
