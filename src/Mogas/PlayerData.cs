namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The public profile a player shows on the leaderboards.
    /// </summary>
    public class PlayerData
    {
        public int AvtaarId { get; set; }
        public string Name { get; set; }

        public PlayerData(int avtaarId, string name)
        {
            AvtaarId = avtaarId;
            Name = name;
        }
    }
}
