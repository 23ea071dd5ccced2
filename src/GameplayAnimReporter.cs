using System;
using System.Collections.Generic;
using Welrinor;

/// <summary>
/// Passes what happens in the level on to the animated figures registered with it.
/// </summary>
public class GameplayAnimReporter : WelrinorSingletonScene<GameplayAnimReporter>
{
    /// <summary>
    /// At this many remaining balls or fewer the running level is tense.
    /// </summary>
    public const int TENSION_BALLS = 5;

    private readonly List<IGameplayAnim> listeners = new List<IGameplayAnim>();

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

    public void Register(IGameplayAnim listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void Unregister(IGameplayAnim listener)
    {
        listeners.Remove(listener);
    }

    public void GameStarting() { Report(a => a.GameStarting()); }
    public void Throw() { Report(a => a.Throw()); }
    public void BirdLanded(bool final) { Report(a => a.BirdLanded(final)); }
    public void Normal() { Report(a => a.Normal()); }
    public void Win() { Report(a => a.Win()); }
    public void WinOver() { Report(a => a.WinOver()); }
    public void Lose() { Report(a => a.Lose()); }
    public void Continue() { Report(a => a.Continue()); }
    public void GameOver() { Report(a => a.GameOver()); }
    public void Aim() { Report(a => a.Aim()); }
    public void SpecialAnim(SpecialState specialState) { Report(a => a.Special(specialState)); }

    private void Report(Action<IGameplayAnim> report)
    {
        // Figures destroyed since they registered are dropped.
        listeners.RemoveAll(l => l is UnityEngine.Object o && o == null);
        foreach (IGameplayAnim listener in listeners.ToArray())
        {
            report(listener);
        }
    }
}
