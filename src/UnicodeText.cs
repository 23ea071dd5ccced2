/*
 * Keeps a label's font and text direction matched to the current language. It subscribes to
 * TextStrings.LanguageChanged in Awake and applies the current state at once, since the event
 * fires only on a change. It unsubscribes on destroy so the static event no longer reaches a
 * destroyed component.
 */
using Welrinor;

public class UnicodeText : WelrinorText
{
  /*--------------------------------------------- 
   *  Unity callback methods
   ---------------------------------------------*/
  protected void Awake()
  {
    base.Awake();
    TextStrings.LanguageChanged += Refresh;
    Refresh();
  }

  protected void OnDestroy()
  {
    TextStrings.LanguageChanged -= Refresh;
  }

  /*--------------------------------------------- 
   *  Public API methods
   ---------------------------------------------*/
  public virtual void Refresh()
  {
    if (UnityEngine.Application.isPlaying && WelrinorSingleton<TextStrings>.HasInstance)
    {
      // Unicode languages get the shared fonts and other languages get the label's original ones;
      // text direction is changed only on labels that allow RTL.
      SetFont(WelrinorSingleton<TextStrings>.Instance.IsUnicode ? WelrinorSingleton<TextStrings>.Instance.unicodeFont : origFont,
          WelrinorSingleton<TextStrings>.Instance.IsUnicode ? WelrinorSingleton<TextStrings>.Instance.unicodeFontPro : origFontPro);
      if (allowRTL)
      {
        SetRTL(TextStrings.IsRTL);
      }
    }
  }
}
