/// <summary>
/// Enemy (dragon) themes. Unknown (0) is what an unsaved preference reads as; it falls back to Random.
/// </summary>
public enum EnemyTheme
{
    None = -1,
    Unknown = 0,
    Random = 1,
    Minion_First = 2,
    Minion_Second = 3,
    Boss = 4
}

public static class EnemyThemeExtensions
{
    public static string GetName(this EnemyTheme theme)
    {
        switch (theme)
        {
            case EnemyTheme.Random: return "Random";
            case EnemyTheme.Minion_First: return "Minion";
            case EnemyTheme.Minion_Second: return "Mini Boss";
            case EnemyTheme.Boss: return "Boss";
        }
        return string.Empty;
    }
}
