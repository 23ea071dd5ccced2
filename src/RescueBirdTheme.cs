/// <summary>
/// Baby bird themes: the birds the player rescues.
/// </summary>
public enum RescueBirdTheme
{
    /// <summary>
    /// None is -1 and the birds count up from 0, so Green is 1 and Light Green Obsolete is 9.
    /// </summary>
    None = -1,
    FlyAway_Bird_Pink = 0,
    FlyAway_Bird_Green,
    FlyAway_Bird_Yellow,
    FlyAway_Bird_Purple,
    FlyAway_Bird_Blue,
    FlyAway_Bird_Red,
    Attacking_Bird_First,
    Attacking_Bird_Second,
    Bird_DarkGreen_Obsolete,
    Bird_LightGreen_Obsolete
}

public static class RescueBirdThemeExtensions
{
    /// <summary>
    /// Gives each bird a readable name: a colour for most of them, and Fighter and Warrior for the
    /// two attacking birds.
    /// </summary>
    public static string GetName(this RescueBirdTheme theme)
    {
        switch (theme)
        {
            case RescueBirdTheme.FlyAway_Bird_Pink: return "Pink Bird";
            case RescueBirdTheme.FlyAway_Bird_Green: return "Green Bird";
            case RescueBirdTheme.FlyAway_Bird_Yellow: return "Yellow Bird";
            case RescueBirdTheme.FlyAway_Bird_Purple: return "Purple Bird";
            case RescueBirdTheme.FlyAway_Bird_Blue: return "Blue Bird";
            case RescueBirdTheme.FlyAway_Bird_Red: return "Red Bird";
            case RescueBirdTheme.Attacking_Bird_First: return "Fighter Bird";
            case RescueBirdTheme.Attacking_Bird_Second: return "Warrior Bird";
            case RescueBirdTheme.Bird_DarkGreen_Obsolete: return "Dark Green Bird";
            case RescueBirdTheme.Bird_LightGreen_Obsolete: return "Light Green Bird";
        }
        // Reached for None and for any number cast to the enum that has no case here, such as 10.
        return string.Empty;
    }
}
