using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// The endless (Neverland) side of a level: its play time and the Neverland boosts in force.
/// </summary>
public class NGameplayController : WelrinorSingletonScene<NGameplayController>
{
    private readonly HashSet<BoostType> activeBoosts = new HashSet<BoostType>();

    /// <summary>
    /// Set as soon as a SuperBomb is awarded, before the bomb itself goes off.
    /// </summary>
    public bool IsBoostActive_SuperBomb { get; set; }

    /// <summary>
    /// Seconds played in this level; pauses (time scale 0) and the end of the game stop it.
    /// </summary>
    public float GameplayDuration { get; private set; }

    public void ActivateBoost(BoostType boost)
    {
        activeBoosts.Add(boost);
    }

    public bool IsBoostActive(BoostType boost)
    {
        return activeBoosts.Contains(boost);
    }

    private void Update()
    {
        if (GameplayController.HasInstance && GameplayController.Instance.gameStarted && !GameplayController.Instance.gameEnded)
        {
            GameplayDuration += Time.deltaTime;
        }
    }
}
