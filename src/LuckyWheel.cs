using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize wheel. Initialize arms it with the section to stop on; a tap on its spin button turns
/// it several full turns over SPIN_TIME seconds, slowing down, and it stops on that section.
/// </summary>
public class LuckyWheel : MonoBehaviour
{
    public const int SECTIONS = 8;
    public const float SPIN_TIME = 4f;
    public const int FULL_TURNS = 5;

    public Transform wheel;
    public Button spinButton;

    int targetSection;
    Action onTapDown;
    Action onStarted;
    Action<int> onFinished;
    bool armed;
    bool spinning;
    float elapsed;
    float startAngle;
    float endAngle;

    public bool IsSpinning
    {
        get { return spinning; }
    }

    void Awake()
    {
        spinButton.onClick.AddListener(Spin);
    }

    public void Initialize(int section, Action tapDown, Action started, Action<int> finished)
    {
        targetSection = section;
        onTapDown = tapDown;
        onStarted = started;
        onFinished = finished;
        ForceButtonStatus(true);
    }

    /// <summary>
    /// Arms or disarms the spin button; a disarmed wheel ignores taps.
    /// </summary>
    public void ForceButtonStatus(bool enabled)
    {
        armed = enabled && !spinning;
        spinButton.interactable = armed;
    }

    public void Spin()
    {
        if (!armed || spinning)
        {
            return;
        }
        ForceButtonStatus(false);
        onTapDown();
        spinning = true;
        elapsed = 0f;
        startAngle = wheel.localEulerAngles.z % 360f;
        // Section i sits under the pointer when the wheel is turned by i sections.
        endAngle = FULL_TURNS * 360f + targetSection * (360f / SECTIONS);
        onStarted();
    }

    /// <summary>
    /// The section under the pointer at the wheel's current angle.
    /// </summary>
    public int CurrentSection()
    {
        float angle = ((wheel.localEulerAngles.z % 360f) + 360f) % 360f;
        return Mathf.RoundToInt(angle / (360f / SECTIONS)) % SECTIONS;
    }

    void Update()
    {
        if (!spinning)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / SPIN_TIME);
        float eased = 1f - (1f - t) * (1f - t) * (1f - t);
        wheel.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(startAngle, endAngle, eased));
        if (t >= 1f)
        {
            spinning = false;
            onFinished(targetSection);
        }
    }
}
