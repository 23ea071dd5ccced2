/*
 * Chooses the game language and serves localized strings from the Google2u Localization table,
 * where header rows of language codes select the column. Awake takes the code saved in PlayerPrefs
 * or, on first run, maps the system language to a code and saves it. Initialize then applies a
 * supported code, sets the Unicode and right-to-left flags, finds a fallback Unicode font and
 * raises LanguageChanged. Get and GetFmt look up a row in the current language's column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;
using Google2u;
using static Google2u.Localization;
using CodeStage.AntiCheat.ObscuredTypes;

public class TextStrings : WelrinorSingleton<TextStrings>
{
  /// <summary>
  /// Starts as an empty delegate, so invoking it works even with no subscribers.
  /// </summary>
  public static Action LanguageChanged = delegate {};
  private static string[] UnicodeLanguages = new[] { "JA", "KO", "ZH", "ZH-TW", "ZH-CN", "AR" };
  private static string[] RTLLanguages = new[] { "AR" };
  private static Dictionary<string, rowIds> idMapping = new Dictionary<string, rowIds>();

  static TextStrings()
  {
    foreach (rowIds id in Enum.GetValues(typeof(rowIds)))
    {
      idMapping.Add(id.ToString(), id);
    }
  }

  public bool IsUnicode { get; private set; }
  public static bool IsRTL { get; private set; }

  public Font unicodeFont;
  public TMPro.TMP_FontAsset unicodeFontPro;

  public string LanguageCode = "EN";
  public string LanguageValue = "English";
  private const string PP_KEY = "LanguageCode";

  public bool IsEnglish() { return LanguageCode == "EN"; }

  void Awake()
  {
    base.Awake();
    if (IsMe() == false)
    {
      return;
    }
    IsUnicode = false;
    IsRTL = false;
    if (PlayerPrefs.HasKey(PP_KEY) == false)
    {
      SetLanguage(Application.systemLanguage.ToString());
    }
    // If SetLanguage found no match, nothing was saved, so GetString falls back to the current
    // LanguageCode, which is "EN" unless it was changed in the Inspector.
    Initialize(PlayerPrefs.GetString(PP_KEY, LanguageCode));
  }

  private bool SetLanguage(string systemLanguage)
  {
    LocalizationRow row = Google2u.Localization.Instance.GetRow(rowIds.HEADER_UNITY_CODE);
    for (var index = 0; index < row.Length; index++)
    {
      // Compares the system language name against each cell of the Unity-code header row, ignoring
      // case; the same column index is then read from the code header row.
      if (systemLanguage.Equals(row[index], StringComparison.OrdinalIgnoreCase))
      {
        // The matched column is taken only when its code cell is non-empty.
        string code = Google2u.Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringDataByIndex(index);
        if (IsSupported(code))
        {
          LanguageCode = code;
          PlayerPrefs.SetString(PP_KEY, LanguageCode);
          return true;
        }
      }
    }
    // Any system language whose name contains "Chinese" and that matched no column falls back to
    // ZH-CN.
    if (systemLanguage.Contains("Chinese"))
    {
      LanguageCode = "ZH-CN";
      PlayerPrefs.SetString(PP_KEY, LanguageCode);
      return true;
    }
    return false;
  }

  private bool IsSupported(string lang)
  {
    // A code counts as supported when the code header row has a non-empty cell under that code's
    // column.
    return string.IsNullOrEmpty(Google2u.Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringData(lang)) == false;
  }

  public void Initialize(string lang)
  {
    string langStr = Google2u.Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringData(lang);
    // An unsupported code changes nothing: the language, flags and event stay as they were, and
    // only the log line below runs.
    if (string.IsNullOrEmpty(langStr) == false)
    {
      LanguageCode = lang;
      LanguageValue = Google2u.Localization.Instance.GetRow(rowIds.HEADER_VALUE).GetStringData(LanguageCode);
      // Example: "ZH-TW" sets IsUnicode and clears IsRTL, while "AR" sets both; IsRTL is static,
      // while IsUnicode belongs to the instance.
      IsUnicode = Array.Exists(UnicodeLanguages, x => x == LanguageCode);
      TextStrings.IsRTL = Array.Exists(RTLLanguages, x => x == LanguageCode);
      if (IsUnicode)
      {
        ValidateUnicodeFont();
      }
      PlayerPrefs.SetString(PP_KEY, LanguageCode);
      TextStrings.LanguageChanged();
    }
    WelrinorLog.Warn($"System = {Application.systemLanguage}, User Requested = {lang}, Game Language = {LanguageCode}, IsUnicode={IsUnicode}");
  }

  public static rowIds GetEnumIdFromString(string id)
  {
    if (idMapping.ContainsKey(id) == false)
    {
      Debug.LogError("TextString Id is invalid: " + id);
      // Unknown ids resolve to HEADER_CODE, which Get reports again and still looks up, so callers
      // get a string rather than an exception.
      return rowIds.HEADER_CODE;
    }
    return idMapping[id];
  }

  void ValidateUnicodeFont()
  {
    // Runs only when no Unicode font was assigned: it prefers a loaded font named Tahoma, then the
    // first loaded font of any name, and leaves the field null when no fonts are loaded.
    if (unicodeFont == null)
    {
      var fonts = Resources.FindObjectsOfTypeAll<Font>();
      foreach (var font in fonts)
      {
        if (font.name == "Tahoma")
        {
          Debug.LogError("Tahoma font is used");
          unicodeFont = font;
          break;
        }
      }
      if (unicodeFont == null && fonts.Length > 0)
      {
        unicodeFont = fonts[0];
      }
    }
  }

  public static string Get(rowIds id)
  {
    if (id == rowIds.HEADER_CODE)
    {
      Debug.LogError("TextString Id is invalid: " + id);
    }

    if (WelrinorSingleton<TextStrings>.HasInstance && (Google2u.Localization.Instance != null))
    {
      var text = Google2u.Localization.Instance.GetRow(id).GetStringData(WelrinorSingleton<TextStrings>.Instance.LanguageCode);
      text = text.Replace("ı", "เ");
      return text;
    }
    // Without a TextStrings instance or a Localization table, every lookup yields an empty string.
    return string.Empty;
  }

  public static string GetFmt(rowIds id, string val1, string val2)
  {
    var text = string.Format(Get(id), val1, val2);
    // Repeating the substitution also covers the inserted values, which Get did not process.
    text = text.Replace("ı", "เ");
    return text;
  }

  public static string GetFmt(rowIds id, string val)
  {
    var text = string.Format(Get(id), val);
    text = text.Replace("ı", "เ");
    return text;
  }

  public static string GetFmt(rowIds id, int val)
  {
    var text = GetFmt(id, val.ToString());
    text = text.Replace("ı", "เ");
    return text;
  }

  public static string GetFmt(rowIds id, int val1, int val2)
  {
    var text = GetFmt(id, val1.ToString(), val2.ToString());
    text = text.Replace("ı", "เ");
    return text;
  }

  public static string Get(string id)
  {
    var text = Get(GetEnumIdFromString(id));
    text = text.Replace("ı", "เ");
    return text;
  }
}
