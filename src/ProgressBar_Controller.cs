using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fill bar showing CurValue out of MaxRange.
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
    public Image fill;

    int maxRange = 1;
    float curValue;

    public int MaxRange
    {
        get { return maxRange; }
        set
        {
            maxRange = value;
            Refresh();
        }
    }

    public float CurValue
    {
        get { return curValue; }
        set
        {
            curValue = value;
            Refresh();
        }
    }

    void Refresh()
    {
        fill.fillAmount = maxRange > 0 ? Mathf.Clamp01(curValue / maxRange) : 1f;
    }
}
