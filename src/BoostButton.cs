/*
 * Button for one boost type that shows whether the boost is locked, how many the player has, and
 * whether it is selected as a pre-level boost. OnEnable subscribes RefreshMe to
 * BoostManager.BoostChanged and OnDisable removes it, so the button redraws whenever boosts
 * change. A click on a locked boost shows a toast, at most once per button. A click on an unlocked
 * boost is passed to BoostDialogUI when that dialog exists; gameplay boosts are passed only if
 * GameplayController allows a boost bubble.
 */
using UnityEngine;
using Welrinor;
using Google2u;
using UnityEngine.UI;
using static Google2u.Localization;

public class BoostButton : WelrinorButtonInteractable
{
    public bool IsUnlocked
    {
        // A boost counts as unlocked only if UnlockManager reports it unlocked and forcedLockBoost
        // is not set.
        get { return WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(myBoost) && !forcedLockBoost; }
    }

    public bool autoSetBoostSprite = true;
    public BoostType myBoost;
    public bool forcedLockBoost;
    public GameObject counterObj;
    public GameObject selectedObj;
    public WelrinorText counterText;
    [SerializeField]
    GameObject unlockInfo;
    [SerializeField]
    Material matLocked;
    [SerializeField]
    Material matUnlocked;
    [SerializeField]
    Image infiniteImg;
    [SerializeField]
    Image greenBG;
    [SerializeField]
    Image targetImg;//the image that should be disabled when locked.
    [SerializeField]
    GameObject lockObj;//lock obj for older boosts

    bool toastShown = false;

    protected override void Awake ()
    {
        base.Awake();

        if (targetImg == null)
        {
            targetImg = transform.GetComponent<Image>();
        }

        // With no assigned lock object, the first child is used as the lock and starts hidden.
        if(lockObj == null && transform.childCount > 0)
        {
            lockObj = transform.GetChild(0).gameObject;
            lockObj.SetActive(false);
        }
    }

    protected void OnEnable()
    {
        base.OnEnable();

        BoostType lastBoost = WelrinorSingleton<UnlockManager>.Instance.ToUnlockBoost(LevelSelectController.QueuedLevel);
        // Clicks are blocked only on a pre-level boost that the queued level itself unlocks.
        GetComponent<Image>().raycastTarget = myBoost != lastBoost || !myBoost.IsPreLevelBoost();

        // Removing the handler before adding it keeps RefreshMe subscribed at most once.
        BoostManager.BoostChanged -= RefreshMe;
        BoostManager.BoostChanged += RefreshMe;
        RefreshMe();
    }

    protected void OnDisable()
    {
        base.OnDisable();
        BoostManager.BoostChanged -= RefreshMe;
    }

    protected override void OnClick() 
	{
		base.OnClick();
        if(!IsUnlocked)
        {
            // The toast is skipped if it was already shown by this button, if a toast is visible,
            // or for Neverland boosts; toastShown is never reset.
            if(!toastShown && !WelrinorSingletonSafe<WelrinorToast>.Instance.IsVisible && !myBoost.IsNeverlandBoost())
            {
                toastShown = true;
                WelrinorSingletonSafe<WelrinorToast>.Instance.ShowWelrinor(TextStrings.Get(rowIds.ID_PLAY_MORE), 1.5f);
            }
            return;
        }

        if (WelrinorSingletonSafe<BoostDialogUI>.HasInstance)
		{
			if (myBoost.IsGameplayBoost())
			{
                if (WelrinorSingletonScene<GameplayController>.Instance.CanLoadBoostBubble())
                {
                    WelrinorSingletonSafe<BoostDialogUI>.Instance.BoostButtonPressed(myBoost, transform);
                }
			}
			else if (myBoost.IsPreLevelBoost())
			{
				WelrinorSingletonSafe<BoostDialogUI>.Instance.BoostButtonPressed(myBoost, transform);
                // Pressing a Neverland pre-level boost in a game scene locks this button; pressing
                // any other pre-level boost clears the lock.
                forcedLockBoost = Constants.Levels.IsGame() && myBoost.IsNeverlandBoost() ? true : false;

                RefreshMe();
            }
		}
		
	}

    void RefreshMe()
    {
        // The Unity null check stops a static BoostChanged call from touching a destroyed button.
        if (this == null)
        {
            return;
        }

        if (!IsUnlocked)
        {
            targetImg.enabled = false;

            if (lockObj)
            {
                lockObj.SetActive(true);
            }

            // The lock look is a material on the parent's Image, so this button needs a parent
            // with an Image.
            transform.parent.GetComponent<Image>().material = matLocked;

            if(selectedObj != null)
            {
                selectedObj.SetActive(false);
            }

            if(greenBG != null)
            {
                greenBG.enabled = false;
            }

            if (counterText != null)
            {
                counterText.gameObject.SetActive(false);
            }

            if(infiniteImg != null)
            {
                infiniteImg.gameObject.SetActive(false);
            }
        }
        else if(autoSetBoostSprite)
        {
            // An unlocked button with autoSetBoostSprite off leaves its image, lock object and
            // parent material unchanged.
            targetImg.enabled = true;

            if (lockObj)
            {
                lockObj.SetActive(false);
            }

            transform.parent.GetComponent<Image>().material = matUnlocked;
        }

        if (unlockInfo != null)
        {
            unlockInfo.SetActive(!IsUnlocked);
        }

        int boostCount = WelrinorSingleton<BoostManager>.Instance.GetBoostCount(myBoost);

        if (counterObj != null)
        {
            counterObj.SetActive(IsUnlocked);
        }

        if (counterText != null)
        {
            // A positive count is shown as a number and zero shows "+"; either way the text is
            // visible only when unlocked.
            if (boostCount > 0) //gold clock
            {
                counterText.Set(WelrinorStringLib.getNumberString(boostCount));
                counterText.gameObject.SetActive(IsUnlocked);
            }
            else //check plus
            {
                counterText.Set("+");
                counterText.gameObject.SetActive(IsUnlocked);
            }
        }

        if (selectedObj != null)
        {
            // Only pre-level boosts activated in BoostManager count as selected. When selected,
            // the tick and green background replace the counter.
            bool selected = myBoost.IsPreLevelBoost() && WelrinorSingleton<BoostManager>.Instance.IsPreLevelBoostActivated(myBoost);
            selectedObj.SetActive(selected && IsUnlocked);

            if (counterObj != null)
            {
                counterObj.SetActive(!selected && IsUnlocked);
            }

            if (greenBG != null)
            {
                greenBG.enabled = (selected && IsUnlocked);
            }
        }
    }
}
