/*
 * Refresh gathers the unlocked character items, leaving out the Random theme's own item, and
 * starts on a randomly chosen one. Update then moves to the next item every switchTime seconds and
 * wraps around to the first. Unscaled time keeps the cycle running when the time scale changes,
 * and with fewer than two items it never switches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands for the Random character theme: shows the unlocked characters one after another,
/// starting from a random one.
/// </summary>
public class RandomCharacterThemeDisplay : MonoBehaviour
{
    public float switchTime = 1f;

    private readonly List<CharacterThemeDisplayItem> unlocked = new List<CharacterThemeDisplayItem>();
    private int current;
    private float nextSwitch;

    /// <summary>Cycles through the character items under this object.</summary>
    public void Refresh()
    {
        Refresh(GetComponentsInChildren<CharacterThemeDisplayItem>(true));
    }

    public void Refresh(CharacterThemeDisplayItem[] items)
    {
        gameObject.SetActive(true);
        // Cleared first so that repeated calls do not add the same items twice.
        unlocked.Clear();
        foreach (CharacterThemeDisplayItem item in items)
        {
            if (item != null && item.me != CharacterTheme.Random && UnlockManager.Instance.IsUnlocked(item.me))
            {
                unlocked.Add(item);
            }
        }
        if (unlocked.Count > 0)
        {
            current = Random.Range(0, unlocked.Count);
            ShowCurrent();
        }
    }

    private void Update()
    {
        if (unlocked.Count > 1 && Time.unscaledTime >= nextSwitch)
        {
            // With three items and current at 2, the next one is (2 + 1) % 3 = 0.
            current = (current + 1) % unlocked.Count;
            ShowCurrent();
        }
    }

    private void ShowCurrent()
    {
        foreach (CharacterThemeDisplayItem item in unlocked)
        {
            item.gameObject.SetActive(false);
        }
        unlocked[current].Show(true);
        nextSwitch = Time.unscaledTime + switchTime;
    }
}
