using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fill bar: CurValue is the filled part from 0 to 1 (more shows it full); MaxRange is the count the full bar stands for.
/// </summary>
public class ProgressBar_Controller : MonoBehaviour
{
    public Image fill;

    public int MaxRange { get; set; }

    public float CurValue
    {
        get { return fill.fillAmount; }
        set { fill.fillAmount = Mathf.Clamp01(value); }
    }
}
