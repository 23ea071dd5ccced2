/*
 * Each time it is enabled, sets its Image sprite to the crying icon of the character that
 * LevelCharacterManager has selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterCryingFace : MonoBehaviour {
    private void OnEnable() {
        GetComponent<Image>().sprite = Welrinor.WelrinorSingletonSafe<SpriteLoader>.Instance.GetCharacterCryingIcon(Welrinor.WelrinorSingletonScene<LevelCharacterManager>.Instance.selectedCharacter.me);
    }
}
