namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The prize for a range of ranks, and the rank the player reached in it.
    /// </summary>
    public class PrizePattern
    {
        public int Rank { get; set; }
        public Range RankRange { get; set; }
        public int Coin { get; set; }
        public int PowerUp { get; set; }

        public PrizePattern(int from, int to, int coin, int powerUp)
        {
            RankRange = new Range { From = from, To = to };
            Coin = coin;
            PowerUp = powerUp;
        }

        public class Range
        {
            public int From { get; set; }
            public int To { get; set; }

            public bool Contains(int rank)
            {
                return rank >= From && rank <= To;
            }
        }
    }
}
