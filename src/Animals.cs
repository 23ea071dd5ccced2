/// <summary>
/// Background creatures shown on the map and in the theme screen.
/// </summary>
public enum Animals
{
    /// <summary>
    /// None is -1, outside the numbered creatures, and marks no creature.
    /// </summary>
    None = -1,
    /// <summary>
    /// Numbering starts at 0 and counts up by one, so Bg_Creature_1 is 4 and Bg_Creature_4 is 7.
    /// </summary>
    AniObsolete1 = 0,
    AniObsolete2,
    AniObsolete3,
    AniObsolete4,
    Bg_Creature_1,
    Bg_Creature_2,
    Bg_Creature_3,
    Bg_Creature_4
}

public static class AnimalsExtensions
{
    public static string GetName(this Animals animal)
    {
        switch (animal)
        {
            case Animals.AniObsolete1: return "Old Friend 1";
            case Animals.AniObsolete2: return "Old Friend 2";
            case Animals.AniObsolete3: return "Old Friend 3";
            case Animals.AniObsolete4: return "Old Friend 4";
            case Animals.Bg_Creature_1: return "Creature 1";
            case Animals.Bg_Creature_2: return "Creature 2";
            case Animals.Bg_Creature_3: return "Creature 3";
            case Animals.Bg_Creature_4: return "Creature 4";
        }
        // None and any value not listed above, for example (Animals)8, give an empty name.
        return string.Empty;
    }
}
