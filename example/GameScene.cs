using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>Scene 4, the game.</summary>
public static class GameScene
{
    /// <summary>Scene 4: the game.</summary>
    public static void Build()
    {
        MapScene.MainCamera();
        Canvas canvas = Make.Canvas("GameCanvas");
        Scenes.Each("AddToGame", canvas.transform);
    }
}
