/*
 * Marked obsolete: counts down to one timed bonus from TimelyEventsManager. Every frame, Update
 * calls Refresh to reload the event's next fire time and refresh delay. While time remains, it
 * fills the image by the fraction elapsed, hides the animated objects and writes the remaining
 * time. When the time runs out, it fills the image and either shows the animated objects or writes
 * "Ready". The bonusReady flag makes this ready step run once per expiry. Destroyed entries in the
 * object list are pruned by a coroutine that waits until the end of the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Welrinor;
using System;

[Obsolete("Not using")]
public class BonusFillUI : MonoBehaviour
{
    public TimelyEventsManager.BonusEvents bonusEvent = TimelyEventsManager.BonusEvents.None;
    public bool CheckForDestroyedObjects = true;
    public Image image;
    public Text text;
    public Button interactiveButton;
    public List<GameObject> animatedObjToActivate;

    DateTime fireTime;
    bool bonusReady = false;

    float totalSeconds = 0;

    void OnEnable ()
    {
        Refresh();
	}

    void Start()
    {
        if (CheckForDestroyedObjects)
        {
            StartCoroutine(CheckNullListCoroutine());
        }
    }

    IEnumerator CheckNullListCoroutine()
    {
        // Waiting until the end of the frame lets objects destroyed during this frame compare
        // equal to null before they are pruned.
        yield return new WaitForEndOfFrame();

        if (animatedObjToActivate != null)
        {
            animatedObjToActivate.RemoveAll(item => item == null);

            if (animatedObjToActivate.Count == 0)
            {
                // An emptied list becomes null, so the ready step writes "Ready" instead of
                // toggling objects.
                animatedObjToActivate = null;
            }
        }
    }

    public void Refresh()
    {
        if(bonusEvent != TimelyEventsManager.BonusEvents.None)//thisBonus cannot be none
        {
            if(bonusEvent != TimelyEventsManager.BonusEvents.None)//thisBonus cannot be none
            {
                fireTime = TimelyEventsManager.BonusEventInfo[(int)bonusEvent].nextTime;
                totalSeconds = TimelyEventsManager.BonusEventInfo[(int)bonusEvent].refreshDelayInSeconds;
            }
            // Only a negative refresh delay disables the component here.
            if(totalSeconds < 0)
            {
                WelrinorLog.Error(gameObject.name + " totalSeconds <= 0.");
                enabled = false;
            }
        }
        else
        {
            // A None event disables the component, but the current Update still finishes;
            // secondsLeft then stays 0 and the ready step runs.
            WelrinorLog.Error(gameObject.name + " Only one event should be set.");
            enabled = false;
        }
    }
	
	void Update ()
    {
        float secondsLeft = 0;

        Refresh();

		if(bonusEvent != TimelyEventsManager.BonusEvents.None)//thisBonus cannot be none
		{
            // UnbiasedTime supplies the current time that the fire time is compared against.
            secondsLeft = (float)fireTime.Subtract(UnbiasedTime.Instance.Now()).TotalSeconds;
		}

        if(secondsLeft > 0)
        {
            bonusReady = false;

            if(image != null)
            {
                // With a delay of 3600 seconds and 900 left, the fill is 1 - 900/3600 = 0.75.
                image.fillAmount = 1.0f - (secondsLeft / totalSeconds);
            }

            if (animatedObjToActivate != null)
            {
                foreach (GameObject item in animatedObjToActivate)
                {
                    if (item != null)
                    {
                        item.SetActive(false);
                    }
                    else
                    {
                        StartCoroutine(CheckNullListCoroutine());
                        bonusReady = true;
                    }
                }
            }

            

            if (text != null)
            {
                // Remaining seconds are cut to a whole number, so 59.9 is shown as 59 seconds.
                text.text = new TimeSpan(0, 0, (int)secondsLeft).ToWelrinorString();
            }
        }
        else if(!bonusReady)
        {
            bonusReady = true;

            if(image != null)
            {
                image.fillAmount = 1.0f;
            }

            if (animatedObjToActivate != null)
            {
                if (text != null)
                {
                    text.text = string.Empty;
                }

                foreach (GameObject item in animatedObjToActivate)
                {
                    if (item != null)
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        StartCoroutine(CheckNullListCoroutine());
                        // A destroyed entry clears bonusReady, so the ready step runs again next
                        // frame on the pruned list.
                        bonusReady = false;
                    }
                }
            }
            else if (text != null)
            {
                text.text = "Ready";
            }
        }
    }
}
