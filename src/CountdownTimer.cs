/*
 * Counts down a given number of seconds, writing whole seconds to timeText and the fractional
 * remainder to fillImage each frame, then deactivates itself and calls the completion action. When
 * both notepad references are set, it also shows the notepad page and forwards each change of the
 * shown second to FlyPageController. Stop halts counting without calling the action.
 */
using System;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class CountdownTimer : MonoBehaviour
{
    public Image fillImage;
    public GameObject NotepadPage;
    public FlyPageController _NotePad;
    public TextMeshProUGUI timeText;
    private float totalTime;
    private Action onComplete;
    private bool isCountdownActive;
    private float timeStart;
    private string previousText;
    private bool once = false;

    private bool IsNotePadTimer()
    {
        if (NotepadPage == null || _NotePad == null)
        {
            return false;
        }
        return true;
    }

    public void Stop()
    {
        if (IsNotePadTimer())
        {
            NotepadPage.SetActive(false);
        }
        isCountdownActive = false;
    }

    public void StartTimer(float totalTime, Action onComplete = null)
    {
        this.totalTime = totalTime;
        this.onComplete = onComplete;
        gameObject.SetActive(true);
        if (IsNotePadTimer())
        {
            NotepadPage.SetActive(true);
            // Starting one above totalTime keeps it from matching the first second shown.
            previousText = (totalTime + 1) + "";
            _NotePad.OnStartFlyEvent(totalTime);
        }
        isCountdownActive = true;
        timeStart = Time.time;
    }

    void Update()
    {
        if (isCountdownActive)
        {
            float timeLeft = totalTime - (Time.time - timeStart);
            // Example: 9 seconds total with 2.3 elapsed leaves 6.7, shown as 6 with a fill of 0.7.
            int seconds = (int)timeLeft;
            float fraction = timeLeft - seconds;

            // At an exact whole second the fill shows full rather than empty, except at zero.
            if (fraction == 0 && seconds > 0)
            {
                fraction = 1;
            }

            timeText.text = WelrinorStringLib.getNumberString(seconds, true);
            if (previousText != timeText.text)
            {
                if (IsNotePadTimer())
                {
                    previousText = timeText.text;
                    _NotePad.OnTextChangeEvent(WelrinorStringLib.getNumberString(seconds + 1, true));
                }
            }
            if (fillImage != null)
            {
                fillImage.fillAmount = fraction;
            }
            if (timeLeft <= 0)
            {
                Timeout();
            }
        }
    }

    void Timeout()
    {
        isCountdownActive = false;
        // The component switches itself off before onComplete runs, so the callback can start the
        // timer again.
        gameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
