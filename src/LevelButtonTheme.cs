/// <summary>
/// Look of a level button on the map: an ordinary level or a dragon (boss) level.
/// </summary>
public enum LevelButtonTheme
{
    Normal,
    Dragon
}
