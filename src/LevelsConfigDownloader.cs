using ApplicationConfig.Ingame;
using System.Collections.Generic;
using Welrinor;

public class LevelsConfigDownloader : WelrinorSingleton<LevelsConfigDownloader>
{
    private const string CONFIG_PATH = "MapData/config_levels";

    /// <summary>
    /// The level config shipped with the game: line N is level N, with the columns squirrel birds,
    /// balls, average balls, and the scores for one, two and three stars.
    /// </summary>
    public Dictionary<int, GlobalData.LevelConfigData> GetRawData()
    {
        int[,] table = MyUtilities.ParseFile(CONFIG_PATH, 6);
        var levels = new Dictionary<int, GlobalData.LevelConfigData>();
        for (int row = 0; row < table.GetLength(0); row++)
        {
            int level = row + 1;
            levels[level] = new GlobalData.LevelConfigData(level, table[row, 0], table[row, 1], table[row, 2], table[row, 3], table[row, 4], table[row, 5]);
        }
        return levels;
    }
}
