namespace Welrinor.Mogas.API
{
    /// <summary>
    /// One call to the tournament server: each non-null Op part is an operation to run.
    /// </summary>
    public class TourneyRequest
    {
        public InfoQuery OpGetTourneyInfo;
        public BoardQuery OpGetLeagueLb;
        public BoardQuery OpGetTourneyLb;
        public BoardQuery OpGetCountryLb;
        public BoardQuery OpGetPremiumLb;
        public SavedSignup OpGetTourneySignup;
        public SavedSignup OpSaveTourneySignup;
        public LeaderboardTuple OpSaveTourneyScore;

        public class InfoQuery
        {
        }

        /// <summary>
        /// Which board to read: the tournament, and the league or country where the board has one.
        /// </summary>
        public class BoardQuery
        {
            public string TourneyId;
            public string Filter;

            public BoardQuery(string tourneyId, string filter)
            {
                TourneyId = tourneyId;
                Filter = filter;
            }
        }
    }
}
