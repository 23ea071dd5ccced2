using System.Collections.Generic;

namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The server's answer; only the parts the request asked for are filled.
    /// </summary>
    public class TourneyResponse
    {
        public List<ActiveTourneyInfo> activeTourneyInfo { get; set; }
        public List<LeaderboardTuple> lbLeague { get; set; }
        public List<LeaderboardTuple> lbTourney { get; set; }
        public List<LeaderboardTuple> lbCountry { get; set; }
        public List<LeaderboardTuple> lbPremium { get; set; }
        public SavedSignup mySignup { get; set; }
    }
}
