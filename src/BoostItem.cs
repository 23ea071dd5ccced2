/*
 * Hides a boost's item on enable when it is marked unlocked-only and its boost is locked, unless
 * AppConfig.TEST is set, and can load the boost's icon sprite.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class BoostItem : MonoBehaviour
{
    public BoostType me;
    public bool unlockedOnly;
    public bool setMyIcon;

    void OnEnable()
    {
        if (!AppConfig.TEST)
        {
            if (unlockedOnly && !WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me))
            {
                gameObject.SetActive(false);
            }
        }

        if (setMyIcon)
        {
            GetComponent<Image>().sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(me);
        }
    }
}
