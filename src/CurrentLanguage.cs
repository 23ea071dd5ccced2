/*
 * Displays the current language value and refreshes it whenever TextStrings raises
 * LanguageChanged, unsubscribing when destroyed.
 */
using UnityEngine;
using Welrinor;

public class CurrentLanguage : WelrinorText
{
    void Start()
    {
        TextStrings.LanguageChanged += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }

    private void Refresh()
    {
        Set(WelrinorSingleton<TextStrings>.Instance.LanguageValue);
    }
}
