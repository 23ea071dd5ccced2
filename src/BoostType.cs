using Welrinor;

/// <summary>
/// Boosters. Gameplay boosts turn the loaded bubble into a special one during a level; pre-level
/// boosts are chosen before a level (the Neverland ones for Neverland levels).
/// </summary>
public enum BoostType
{
    None,
    Magic,
    Bomb,
    Arrow,
    PeekUp,
    ThreeBubbles,
    DoubleScore,
    Fireball,
    Snake,
    PlusBalls,
    Splash,
    Freeze,
    SuperBomb,
    Parachute,
    Sheild,
    DoubleCollectiable
}

public static class BoostTypeExtensions
{
    public static bool IsGameplayBoost(this BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Magic:
            case BoostType.Bomb:
            case BoostType.PeekUp:
            case BoostType.Fireball:
            case BoostType.Snake:
                return true;
        }
        return false;
    }

    public static bool IsNeverlandBoost(this BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Freeze:
            case BoostType.SuperBomb:
            case BoostType.Parachute:
            case BoostType.Sheild:
            case BoostType.DoubleCollectiable:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Chosen before a level; includes the Neverland boosts.
    /// </summary>
    public static bool IsPreLevelBoost(this BoostType boost)
    {
        return boost != BoostType.None && !boost.IsGameplayBoost();
    }

    /// <summary>
    /// A real boost, with a name and description to show.
    /// </summary>
    public static bool IsSpecific(this BoostType boost)
    {
        return boost != BoostType.None;
    }

    /// <summary>
    /// With unlockingNow, true only when the level being played (or queued on the map) is the one
    /// that first unlocks this boost: its tutorial, where the first pack is free. Otherwise true
    /// once the boost's unlock level is reached.
    /// </summary>
    public static bool IsUnlocked(this BoostType boost, bool unlockingNow)
    {
        if (!unlockingNow)
        {
            return WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(boost);
        }
        int level = Constants.Levels.IsGame() ? GlobalData.GetCurrentLevel() : LevelSelectController.QueuedLevel;
        return boost != BoostType.None && WelrinorSingleton<UnlockManager>.Instance.ToUnlockBoost(level, true) == boost;
    }

    public static string GetName(this BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Magic: return "Colorful";
            case BoostType.PeekUp: return "Peek";
            case BoostType.ThreeBubbles: return "Three Bubbles";
            case BoostType.DoubleScore: return "Double Score";
            case BoostType.PlusBalls: return "Plus Balls";
            case BoostType.SuperBomb: return "Super Bomb";
            case BoostType.Sheild: return "Shield";
            case BoostType.DoubleCollectiable: return "Double Keys";
        }
        return boost.ToString();
    }

    public static string GetDescription(this BoostType boost)
    {
        switch (boost)
        {
            case BoostType.Magic: return "Turns the loaded bubble into a colorful bubble that matches any color.";
            case BoostType.Bomb: return "Turns the loaded bubble into a bomb that bursts the bubbles around it.";
            case BoostType.Arrow: return "Makes the aiming arrow longer.";
            case BoostType.PeekUp: return "Shows the bubbles above the screen.";
            case BoostType.ThreeBubbles: return "Gives three waiting bubbles.";
            case BoostType.DoubleScore: return "Doubles the score of the level.";
            case BoostType.Fireball: return "Turns the loaded bubble into a fireball that burns through bubbles.";
            case BoostType.Snake: return "Turns the loaded bubble into a snake that bursts a path of bubbles.";
            case BoostType.PlusBalls: return "Adds 5 balls to the level.";
            case BoostType.Splash: return "Splashes color over the bubbles at the start.";
            case BoostType.Freeze: return "Freezes the bubbles for a while.";
            case BoostType.SuperBomb: return "Drops a super bomb at the start.";
            case BoostType.Parachute: return "Slows the falling bubbles.";
            case BoostType.Sheild: return "Shields you from one hit.";
            case BoostType.DoubleCollectiable: return "Doubles the keys you collect.";
        }
        return string.Empty;
    }
}
