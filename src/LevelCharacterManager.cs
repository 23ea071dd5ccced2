using UnityEngine;
using Welrinor;

/// <summary>
/// Picks the figures of the level among those in the game scene: the spawner of the chosen
/// character theme (a random unlocked one for Random) and a random unlocked baby bird. The pick
/// is made on first use and kept for the scene.
/// </summary>
public class LevelCharacterManager : WelrinorSingletonScene<LevelCharacterManager>
{
    private CharacterItemSpawner character;
    private BabyBirdItem babyBird;

    public CharacterItemSpawner selectedCharacter
    {
        get
        {
            if (character == null)
            {
                CharacterTheme theme = BubbleThemeManager.Instance.charTheme;
                if (theme == CharacterTheme.Random || !UnlockManager.Instance.IsUnlocked(theme))
                {
                    theme = UnlockManager.Instance.GetRandomUnlockedCharacter();
                }
                foreach (CharacterItemSpawner spawner in FindObjectsOfType<CharacterItemSpawner>())
                {
                    if (spawner.me == theme)
                    {
                        character = spawner;
                    }
                }
            }
            return character;
        }
    }

    public BabyBirdItem selectedBabyBird
    {
        get
        {
            if (babyBird == null)
            {
                int unlocked = 0;
                foreach (BabyBirdItem bird in FindObjectsOfType<BabyBirdItem>())
                {
                    // Reservoir pick: each unlocked bird ends up chosen with equal chance.
                    if (UnlockManager.Instance.IsUnlocked(bird.me) && Random.Range(0, ++unlocked) == 0)
                    {
                        babyBird = bird;
                    }
                }
            }
            return babyBird;
        }
    }
}
