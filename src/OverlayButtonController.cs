using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A highlighted button laid over the screen (tutorial hints): a tap runs the given action and
/// hides it. The pointer is mirrored when reverse is set.
/// </summary>
public class OverlayButtonController : MonoBehaviour
{
    public Button button;
    public Transform pointer;

    private Action onClick;

    private void Awake()
    {
        button.onClick.AddListener(Clicked);
    }

    public void Show(Action onClick, bool reverse)
    {
        this.onClick = onClick;
        pointer.localScale = new Vector3(reverse ? -1f : 1f, 1f, 1f);
        gameObject.SetActive(true);
    }

    public void Reset()
    {
        onClick = null;
        gameObject.SetActive(false);
    }

    private void Clicked()
    {
        Action action = onClick;
        Reset();
        if (action != null)
        {
            action();
        }
    }
}
