namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The player's result in one finished tournament; a board is null when the player ranked
    /// outside its prizes.
    /// </summary>
    public class PlayerReward
    {
        public PrizePattern League { get; set; }
        public PrizePattern Global { get; set; }
        public PrizePattern Country { get; set; }
        public PrizePattern Premium { get; set; }
    }
}
