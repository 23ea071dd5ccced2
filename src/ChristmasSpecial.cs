/*
 * Outside the Christmas season it hides itself in Awake and leaves initialize false, so Start,
 * OnEnable and OnDisable then do nothing. In season each gift button opens the Christmas pack
 * purchase, and skeletonAnimation gets the chosen character's skeleton with its win clip looping.
 * The skeleton is reloaded on each ThemeChanged while the object is enabled.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class ChristmasSpecial : MonoBehaviour {
    [SerializeField]
    private Welrinor.WelrinorButtonInteractable[] giftButtons;
    [SerializeField]
    private SkeletonAnimation skeletonAnimation;
    private bool initialize = false;

    private void Awake() {
        if (!Welrinor.WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas) {
            gameObject.SetActive(false);
            return;
        }
        initialize = true;
    }

    private void Start() {

        if (!initialize) {
            return;
        }
        for (int i = 0; i < giftButtons.Length; i++) {
            giftButtons[i].AddOnClick(BtnEvent_Gift);
        }
        UpdateCharacterSpine();
    }

    private void OnEnable() {
        if (!initialize) {
            return;
        }
        // Removing before adding keeps repeated enables from subscribing twice.
        BubbleThemeManager.ThemeChanged -= UpdateCharacterSpine;
        BubbleThemeManager.ThemeChanged += UpdateCharacterSpine;
    }

    private void OnDisable() {
        if (!initialize) {
            return;
        }
        BubbleThemeManager.ThemeChanged -= UpdateCharacterSpine;
    }

    private void UpdateCharacterSpine() {
        if (skeletonAnimation != null) {
            var charType = Welrinor.WelrinorSingleton<BubbleThemeManager>.Instance.charTheme;
            if (charType == CharacterTheme.Random) {
                // For the Random theme, picks an enum value from 1 to 4. Random.Range excludes the
                // upper bound, 5.
                charType = (CharacterTheme)Random.Range(1, 5);
            }
            skeletonAnimation.skeletonDataAsset = Welrinor.WelrinorSingletonSafe<SpineLoader>.Instance.GetSkeletonData(charType);
            // Initialize(true) rebuilds the skeleton from the newly assigned data.
            skeletonAnimation.Initialize(true);
            StartCoroutine(UpdateAnimation(AnimName.PlayerAnimation.Win[0]));
        }
    }

    private void BtnEvent_Gift() {
        Welrinor.WelrinorSingleton<BuyDialog>.Instance.BuyItem("ChristmasPack", null, null, false, "MapAdPopup");
    }

    private IEnumerator UpdateAnimation(string animName) {
        // Checks once a second until the AnimationState exists, then loops the clip on track 0.
        while(skeletonAnimation.AnimationState == null) {
            yield return new WaitForSeconds(1);
        }
        skeletonAnimation.AnimationState.SetAnimation(0, animName, true);
    }
}
