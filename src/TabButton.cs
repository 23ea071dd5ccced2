using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab of the theme screen: a click opens its tab; while open it shows its highlight and is
/// not clickable.
/// </summary>
[RequireComponent(typeof(Button))]
public class TabButton : MonoBehaviour
{
    public ThemeUI.TabType me;
    public GameObject selectedObj;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => ThemeUI.Instance.TabClicked(me));
    }

    public void TabValueChanged(ThemeUI.TabType selectedTab)
    {
        selectedObj.SetActive(selectedTab == me);
        GetComponent<Button>().interactable = selectedTab != me;
    }
}
