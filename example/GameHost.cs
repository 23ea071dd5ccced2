using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Welrinor;

/// <summary>
/// Starts the game as the Unity player does: registers the scenes and prefabs the build holds, loads scene 0
/// (the Loader and the managers that live across scenes) and runs frames until the loading screen is gone.
/// </summary>
public static class GameHost
{
    public static TextWriter Out = TextWriter.Null;

    /// <summary>unlockedLevel, when given, is a saved game that has reached that level.</summary>
    public static void Start(string dataPath, TextWriter output = null, SystemLanguage language = SystemLanguage.English, int unlockedLevel = 0)
    {
        Out = output ?? TextWriter.Null;
        Host.Reset(dataPath);
        Host.SystemLanguage = language;
        Host.Identifier = Communicator.BUNDLE_ID;
        if (unlockedLevel > 0)
        {
            LevelPlayerPrefs.SetUnlock(unlockedLevel);
        }
        Scenes.Register();
        SceneManager.LoadScene(0);
        RunLoading();
    }

    /// <summary>Runs frames while the Loader lives, printing each loading text and each step the slider reaches.</summary>
    private static void RunLoading()
    {
        Loader loader = UnityEngine.Object.FindObjectOfType<Loader>();
        float shown = 0, last = -1;
        string text = "";
        while (loader != null && Time.unscaledTime < 60f)
        {
            Host.Frame();
            if (loader == null)
            {
                break;
            }
            if (loader.Text != null && loader.Text.Get() != text)
            {
                text = loader.Text.Get();
                Out.WriteLine("loading: {0}", text);
            }
            float value = loader.LoadingSlider != null ? loader.LoadingSlider.value : shown;
            if (value == last && value != shown)
            {
                Out.WriteLine("loading {0}%", value);
                shown = value;
            }
            last = value;
        }
        Out.WriteLine("loading 100%");
        Host.Frame();
    }

    public static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    public static void Back()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Run(0.5f);
    }

    /// <summary>Clicks the active, interactable button whose object is named name, as a touch would: the event system logs a handler's exception and the game goes on.</summary>
    public static bool Tap(string name)
    {
        var buttons = Host.AllObjects().Select(go => go.GetComponent<Button>())
            .Where(b => b != null && b.IsActive() && b.IsInteractable()).ToList();
        Button button = buttons.FirstOrDefault(b => b.name == name) ?? buttons.FirstOrDefault(b => Label(b) == name);
        if (button == null)
        {
            return false;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        Host.Run(0.5f);
        return true;
    }

    /// <summary>The text a button shows, for dialog buttons whose objects share one name.</summary>
    private static string Label(Button button)
    {
        TMP_Text pro = button.GetComponentInChildren<TMP_Text>();
        Text text = button.GetComponentInChildren<Text>();
        return pro != null ? pro.text : text != null ? text.text : null;
    }

    /// <summary>Each active object under the open canvases, with its texts, images and buttons; a canvas group at alpha 0 hides its objects.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject go in Host.AllObjects().Where(IsOpenCanvas).OrderBy(go => go.GetComponent<Canvas>().sortingOrder))
        {
            Describe(go.transform, 0, sb);
        }
        return sb.ToString();
    }

    private static bool IsOpenCanvas(GameObject go)
    {
        return go.activeInHierarchy && go.GetComponent<Canvas>() != null
            && (go.transform.parent == null || go.transform.parent.GetComponentInParent<Canvas>() == null);
    }

    private static void Describe(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        sb.Append(' ', depth * 2).Append(go.name);
        Text text = go.GetComponent<Text>();
        TMP_Text pro = go.GetComponent<TMP_Text>();
        if (text != null)
        {
            sb.Append(" text=\"").Append(text.text).Append('"');
        }
        if (pro != null)
        {
            sb.Append(" text=\"").Append(pro.text).Append('"');
        }
        WelrinorText label = go.GetComponent<WelrinorText>();
        if (label != null && text == null && pro == null)
        {
            sb.Append(" text=\"").Append(label.Get()).Append('"');
        }
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            sb.Append(" image=").Append(image.sprite.name);
        }
        sb.Append(go.GetComponent<Spine.Unity.SkeletonAnimation>()?.AnimationName is string animation ? " animation=" + animation : "");
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            sb.Append(button.IsInteractable() ? " [button]" : " [button, not interactable]");
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null)
        {
            sb.Append(" clip=").Append(audio.clip.name).Append(audio.isPlaying ? " playing" : " stopped").Append(" volume=").Append(audio.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            CanvasGroup group = t.GetChild(i).GetComponent<CanvasGroup>();
            if (t.GetChild(i).gameObject.activeSelf && (group == null || group.alpha > 0f))
            {
                Describe(t.GetChild(i), depth + 1, sb);
            }
        }
    }
}
