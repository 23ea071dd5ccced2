namespace Gamekit3D
{
    /// <summary>
    /// Difficulty of a level, from the most balls to spare to the fewest.
    /// </summary>
    public enum DifficultyCategory
    {
        VeryEasy,
        Easy,
        Medium,
        Hard,
        VeryHard
    }
}
