using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize wheel. Initialize arms it with the section to stop on; a tap on its spin button turns
/// it several full turns over SPIN_TIME seconds, slowing down, and it stops on that section.
/// An armed wheel stays armed while its screen is closed and opened again.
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

    void Awake()
    {
        spinButton.onClick.AddListener(Spin);
    }

    void OnEnable()
    {
        ForceButtonStatus(true);
    }

    public void Initialize(int section, Action tapDown, Action started, Action<int> finished)
    {
        targetSection = section;
        onTapDown = tapDown;
        onStarted = started;
        onFinished = finished;
        armed = true;
        ForceButtonStatus(true);
    }

    /// <summary>
    /// Lets the spin button be tapped, while the wheel is armed and still, or not.
    /// </summary>
    public void ForceButtonStatus(bool enabled)
    {
        spinButton.interactable = enabled && armed && !spinning;
    }

    public void Spin()
    {
        if (!armed || spinning)
        {
            return;
        }
        armed = false;
        ForceButtonStatus(false);
        onTapDown();
        spinning = true;
        elapsed = 0f;
        startAngle = wheel.localEulerAngles.z % 360f;
        // Section i sits under the pointer when the wheel is turned by i sections.
        endAngle = FULL_TURNS * 360f + targetSection * (360f / SECTIONS);
        onStarted();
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
