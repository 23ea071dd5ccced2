/*
 * Sets text on demand in either the shared Unicode fonts of TextStrings or the label's original
 * fonts. The isUnicode field records which pair is applied, so fonts are swapped only when the
 * mode actually changes.
 */
using Welrinor;

public class UnicodeManualText : WelrinorText
{
  /*--------------------------------------------- 
   *  Member initialization
   ---------------------------------------------*/
  private bool isUnicode;

  /*--------------------------------------------- 
   *  Code
   ---------------------------------------------*/
  void Awake()
  {
    base.Awake();
    isUnicode = false;
    // Starts in Unicode mode when the label already uses the shared Unicode font; the TextMesh Pro
    // font is checked instead when there is no regular font or no TextStrings instance.
    if (GetFont() != null && WelrinorSingleton<TextStrings>.HasInstance)
    {
      isUnicode = (GetFont() == WelrinorSingleton<TextStrings>.Instance.unicodeFont);
    }
    else if (GetFontPro() != null)
    {
      isUnicode = (GetFontPro() == WelrinorSingleton<TextStrings>.Instance.unicodeFontPro);
    }
  }

  public void SetUnicode(string text)
  {
    // Switches the label to the shared Unicode fonts while a Unicode language is on.
    if (WelrinorSingleton<TextStrings>.Instance.IsUnicode && UnityEngine.Application.isPlaying)
    {
      if (isUnicode == false)
      {
        SetFont(WelrinorSingleton<TextStrings>.Instance.unicodeFont, WelrinorSingleton<TextStrings>.Instance.unicodeFontPro);
        isUnicode = true;
      }
    }
    // Outside play mode, or for a non-Unicode language, the font is left as it is, but the text is
    // still set.
    Set(text);
  }

  public void SetPlain(string text)
  {
    if (UnityEngine.Application.isPlaying)
    {
      if (isUnicode)
      {
        SetFont(origFont, origFontPro);
        isUnicode = false;
      }
    }
    Set(text);
  }
}
