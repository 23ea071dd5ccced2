using System;
using System.Collections.Generic;
using Welrinor;

/// <summary>
/// Spawns the figures of the level (the selected character, and the level's dragon on a dragon
/// level) and passes what happens in the level on to them.
/// </summary>
public class GameplayAnimReporter : WelrinorSingletonScene<GameplayAnimReporter>
{
    /// <summary>
    /// At this many remaining balls or fewer the running level is tense.
    /// </summary>
    public const int TENSION_BALLS = 5;

    private readonly List<IGameplayAnim> figures = new List<IGameplayAnim>();

    public bool IsTension
    {
        get
        {
            if (!GameplayController.HasInstance)
            {
                return false;
            }
            GameplayController controller = GameplayController.Instance;
            return controller.gameStarted && !controller.gameEnded && controller.remainBubbleShoot <= TENSION_BALLS;
        }
    }

    private void Start()
    {
        figures.Add(LevelCharacterManager.Instance.selectedCharacter.Spawn());
        if (!GlobalData.IsDragonLevel())
        {
            return;
        }
        // Every 100th level is the boss's, every other 50th the mini boss's, the rest the minion's.
        EnemyTheme dragon = GlobalData.IsDragonDoubleBossLevel() ? EnemyTheme.Boss
            : GlobalData.IsDragonMiniBossLevel() ? EnemyTheme.Minion_Second : EnemyTheme.Minion_First;
        foreach (DragonItemSpawner spawner in FindObjectsOfType<DragonItemSpawner>())
        {
            if (spawner.me == dragon)
            {
                figures.Add(spawner.Spawn());
            }
        }
    }

    public void GameStarting() { Report(a => a.GameStarting()); }
    public void Continue() { Report(a => a.Continue()); }
    public void GameOver() { Report(a => a.GameOver()); }
    public void SpecialAnim(SpecialState specialState) { Report(a => a.Special(specialState)); }

    private void Report(Action<IGameplayAnim> report)
    {
        // Figures destroyed since they were spawned are dropped.
        figures.RemoveAll(f => (UnityEngine.Object)f == null);
        foreach (IGameplayAnim figure in figures.ToArray())
        {
            report(figure);
        }
    }
}
