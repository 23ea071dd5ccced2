using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fill bar: CurValue out of MaxRange (set MaxRange first); more than MaxRange shows it full.
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
    public Image fill;

    public int MaxRange { get; set; }

    public float CurValue
    {
        get { return fill.fillAmount * MaxRange; }
        set { fill.fillAmount = MaxRange > 0 ? Mathf.Clamp01(value / MaxRange) : 1f; }
    }
}
