using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// A level button on the map: its number, its lock and its stars. A tap on an unlocked level makes
/// it the current level and opens the pre-level popup; a tap on a locked one does nothing.
/// </summary>
public class SelectLevel : MonoBehaviour
{
    public Text levelText;
    public GameObject lockIcon;
    public GameObject[] stars = new GameObject[0];

    public int ID { get; private set; }
    public LevelButtonTheme theme { get; set; }

    /// <summary>
    /// Whether the button is in use on the map; an unused one is hidden and may be reused.
    /// </summary>
    public bool IsActive
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public bool IsUnlocked
    {
        get { return ID <= WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked; }
    }

    /// <summary>
    /// Makes this the button of the given level; the object is named "Level" + id.
    /// </summary>
    public void Setup(int id)
    {
        ID = id;
        name = "Level" + id;
        Refresh();
    }

    private void OnEnable()
    {
        if (ID > 0)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        bool unlocked = IsUnlocked;
        levelText.text = ID.ToString();
        lockIcon.SetActive(!unlocked);
        int starCount = unlocked ? LevelPlayerPrefs.GetStar(ID) : 0;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starCount);
        }
    }

    /// <summary>
    /// The button's click. The map opens the queued popup once the level marker stands still.
    /// </summary>
    public void OnClick()
    {
        if (!IsUnlocked)
        {
            return;
        }
        GlobalData.SetCurrentLevel(ID);
        LevelSelectController.ShowPlayDialog(ID);
    }
}
