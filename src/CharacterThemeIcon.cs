/*
 * Keeps the Image showing the icon of the chosen character theme, refreshing it on enable and on
 * each ThemeChanged while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CharacterThemeIcon : MonoBehaviour {
    private Image iconImg;

    private void Awake() {
        iconImg = GetComponent<Image>();
    }

    private void OnEnable() {
        UpdateCharacterIcon();
        // Removing before adding keeps repeated enables from subscribing the handler twice.
        BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
        BubbleThemeManager.ThemeChanged += UpdateCharacterIcon;
    }

    private void OnDisable() {
        BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
    }

    private void UpdateCharacterIcon() {
        CharacterTheme charType = Welrinor.WelrinorSingleton<BubbleThemeManager>.Instance.charTheme;

        // For Random, the icon of a random unlocked character is shown, picked again on each
        // refresh.
        if (charType == CharacterTheme.Random) {
            iconImg.sprite = Welrinor.WelrinorSingletonSafe<SpriteLoader>.Instance.GetCharacterIcon(Welrinor.WelrinorSingleton<UnlockManager>.Instance.GetRandomUnlockedCharacter());
        } else {
            iconImg.sprite = Welrinor.WelrinorSingletonSafe<SpriteLoader>.Instance.GetCharacterIcon(charType);
        }
    }
}
