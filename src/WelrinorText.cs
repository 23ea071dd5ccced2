using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A label over the Text or TextMeshPro component on its object: Set/Get the text, swap fonts,
/// and show right-to-left languages mirrored.
/// </summary>
public class WelrinorText : MonoBehaviour
{
    public bool allowRTL = true;

    protected Font origFont;
    protected TMP_FontAsset origFontPro;

    private Text uiText;
    private TMP_Text proText;
    private bool found;
    private bool rtl;
    private string value = string.Empty;

    protected void Awake()
    {
        FindText();
        origFont = GetFont();
        origFontPro = GetFontPro();
    }

    private void FindText()
    {
        if (!found)
        {
            uiText = GetComponent<Text>();
            proText = GetComponent<TMP_Text>();
            found = true;
        }
    }

    public void Set(string text)
    {
        FindText();
        value = text ?? string.Empty;
        // Legacy Text draws left to right, so right-to-left text is stored mirrored.
        string shown = rtl ? value.Reverse() : value;
        if (uiText != null)
        {
            uiText.text = shown;
        }
        if (proText != null)
        {
            proText.text = shown;
        }
    }

    public string Get()
    {
        FindText();
        string shown = uiText != null ? uiText.text : proText != null ? proText.text : null;
        if (shown == null)
        {
            return value;
        }
        return rtl ? shown.Reverse() : shown;
    }

    public Font GetFont()
    {
        FindText();
        return uiText != null ? uiText.font : null;
    }

    public TMP_FontAsset GetFontPro()
    {
        FindText();
        return proText != null ? proText.font : null;
    }

    /// <summary>A null font leaves that component's font as it is.</summary>
    public void SetFont(Font font, TMP_FontAsset fontPro)
    {
        FindText();
        if (uiText != null && font != null)
        {
            uiText.font = font;
        }
        if (proText != null && fontPro != null)
        {
            proText.font = fontPro;
        }
    }

    public void SetRTL(bool value)
    {
        if (rtl != value)
        {
            string text = Get();
            rtl = value;
            Set(text);
        }
    }
}
