using UnityEngine;

/// <summary>What the scenes and prefabs hold for issue 10's part of the game.</summary>
public static class Tourney
{
    public static void RegisterPrefabs()
    {
    }

    /// <summary>Scene 0: managers that live across scenes.</summary>
    public static void AddManagers()
    {
    }

    public static void AddToMenu(Transform canvas)
    {
    }

    public static void AddToMap(Transform canvas)
    {
    }

    public static void AddToGame(Transform canvas)
    {
    }
}
