/*
 * Destroys its object at start outside the Christmas season, and otherwise turns on the snow
 * effects.
 */
using UnityEngine;

public class ChristmasTime : MonoBehaviour {
    public GameObject snowEffects;

    private void Start() {
        if (!Welrinor.WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas) {
            Destroy(gameObject);
        } else {
            snowEffects.SetActive(true);
        }
    }
}
