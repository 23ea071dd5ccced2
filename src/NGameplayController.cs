using UnityEngine;
using Welrinor;

/// <summary>
/// The endless (Neverland) side of a level: its play time and the boosts it is given.
/// </summary>
public class NGameplayController : WelrinorSingletonScene<NGameplayController>
{
    /// <summary>
    /// Set as soon as a SuperBomb is awarded, before the bomb itself goes off.
    /// </summary>
    public bool IsBoostActive_SuperBomb { get; set; }

    /// <summary>
    /// Seconds played in this level; pauses (time scale 0) and the end of the game stop it.
    /// </summary>
    public float GameplayDuration { get; private set; }

    /// <summary>
    /// What a Neverland boost does to the board is the bubble-shooting's part, which is not in
    /// this code base.
    /// </summary>
    public void ActivateBoost(BoostType boost)
    {
    }

    private void Update()
    {
        if (GameplayController.HasInstance && GameplayController.Instance.gameStarted && !GameplayController.Instance.gameEnded)
        {
            GameplayDuration += Time.deltaTime;
        }
    }
}
