namespace Welrinor.Mogas.API
{
    /// <summary>
    /// What the device keeps about the player in one tournament season.
    /// </summary>
    public class TourneyData
    {
        private int playerProfileId;

        public string PlayerId { get; set; }
        public string PlayerName { get; set; }
        public string PlayerCountry { get; set; }
        /// <summary>
        /// Setting the avatar marks it as chosen for this season.
        /// </summary>
        public int PlayerProfileId
        {
            get { return playerProfileId; }
            set { playerProfileId = value; IsProfileIdUpdated = true; }
        }

        /// <summary>
        /// Declared after PlayerProfileId so a saved false is restored after the id is loaded.
        /// </summary>
        public bool IsProfileIdUpdated { get; set; }

        public string OnGoingTourneyId { get; set; }
        public string OnGoingTourneyLeagueId { get; set; }
        public int CurrenLeagueRank { get; set; }
        public int BestLeagueRank { get; set; }
        public int TotalStar { get; set; }

        /// <summary>
        /// The result of the season before this one, until its chests are collected.
        /// </summary>
        public PlayerReward PreviousTourneyPlayerReward { get; set; }
        public bool IsPreviousRewardCollected { get; set; }
    }
}
