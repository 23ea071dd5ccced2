using Google2u;

/// <summary>
/// A label showing one text of the localization sheet in the current language, refreshed when
/// the language changes; with autoSetText off it keeps whatever Set gave it.
/// </summary>
public class G2UText : UnicodeText
{
    public Localization.rowIds textId;
    public bool autoSetText = true;

    public override void Refresh()
    {
        base.Refresh();
        if (autoSetText)
        {
            Set(TextStrings.Get(textId));
        }
    }
}
