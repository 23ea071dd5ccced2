public static class GameConfig
{
    /// <summary>
    /// Levels on the map; the level config (Resources/MapData/config_levels) holds one row for each.
    /// </summary>
    public const int MAX_LEVEL = 5000;
}
