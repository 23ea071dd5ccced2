/// <summary>
/// Playable character themes. Unknown (0) is what an unsaved preference reads as; BubbleThemeManager
/// resolves it to Random (BabyBird_1) once PlrCharacter_2 is unlocked, else to PlrCharacter_1 (LaserExplosion).
/// </summary>
public enum CharacterTheme
{
    None = -1,
    Unknown = 0,
    PlrCharacter_1 = 1,
    PlrCharacter_2 = 2,
    PlrCharacter_3 = 3,
    PlrCharacter_4 = 4,
    Random = 5,
    LaserExplosion = PlrCharacter_1,
    BabyBird_1 = Random
}

public static class CharacterThemeExtensions
{
    public static string GetName(this CharacterTheme theme)
    {
        switch (theme)
        {
            case CharacterTheme.PlrCharacter_1: return "Character 1";
            case CharacterTheme.PlrCharacter_2: return "Character 2";
            case CharacterTheme.PlrCharacter_3: return "Character 3";
            case CharacterTheme.PlrCharacter_4: return "Character 4";
            case CharacterTheme.Random: return "Random";
        }
        return string.Empty;
    }
}
