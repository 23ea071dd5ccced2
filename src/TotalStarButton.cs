/*
 * Shows earned stars against a star capacity, both in a tweened label and in a dialog opened by
 * clicking. The capacity comes from GetStarCountForRegion, which allows 60 stars per 20-level
 * region. StartStarCounterUpdate animates the capacity from the previous level's region to the
 * current one, then closes itself.
 */
using System;
using Welrinor;
using UnityEngine;
using rowIds = Google2u.Localization.rowIds;

public class TotalStarButton : WelrinorButtonInteractable
{
	int totalStars;
    public TotalStarsCounter counter;
	[SerializeField]
	ProgressBar_Controller progressBar;

	/// <summary>
	/// Capacity for the region that contains UnlockManager's max unlocked level.
	/// </summary>
	private int TotalLevels
	{
		get
		{
			int max = UnlockManager.Instance.MaxLevelUnlocked;
			return GetStarCountForRegion(max);
		}
	}

	void Start()
	{
		// Cached here. ShowMap and StartStarCounterUpdate display this cached value, while Show
		// and OnClick reload it.
		totalStars = LevelPlayerPrefs.GetTotalStars();
		
	}

    public void ShowMap()
    {
        int totalLevels = LevelPlayerPrefs.GetMaxUnlockedLevel();
        int currentStarCount = GetStarCountForRegion(totalLevels - 1);
        starTxt.Set(totalStars + " / " + currentStarCount);
    }

	[SerializeField]
	TweenMe tweenMe;

	[SerializeField]
	WelrinorText starTxt;

	float progressFillRate = 2f;

	public void StartStarCounterUpdate()
	{
		int totalLevels = LevelPlayerPrefs.GetMaxUnlockedLevel();
		int currentStarCount = GetStarCountForRegion(totalLevels - 1);

		tweenMe.Show(()=>
		{
		 
            // Counts from the capacity of level max-1 up to that of level max over
            // progressFillRate seconds. For max 21 that is 60 to 120, and the value stays flat
            // unless max begins a region. One second after it finishes, the label closes and
            // disables.
            LeanTween.value(currentStarCount, GetStarCountForRegion(totalLevels), progressFillRate).setOnUpdate((float res) =>
			{
				starTxt.Set(string.Empty + totalStars + " / " + (int)res);
			}).setOnComplete(()=>
			{
				LeanTween.delayedCall(gameObject, 1, () =>
				{
					tweenMe.CloseDisable();
				});
			});
		});
	}

	
	public void Show()
	{
		totalStars = LevelPlayerPrefs.GetTotalStars();
		starTxt.Set(string.Empty + totalStars + " / " + TotalLevels);
		tweenMe.Show();
	}

	public void Close(Action callback)
	{
		tweenMe.Close(()=>
		{
			tweenMe.gameObject.SetActive(false);
			// callback must not be null.
			callback.Invoke();
		});
	}

	[HeaderAttribute("For Welrinor Dialog Particle")]
	[SerializeField]
	Material DialogPfxMat;

	protected override void OnClick()
	{
		base.OnClick();
		WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "MapButtonClicked", "MapStar");


		totalStars = LevelPlayerPrefs.GetTotalStars();
		string starsText = string.Format("{0}/{1}",totalStars,TotalLevels);

		if (TextStrings.IsRTL)
			starsText = starsText.Reverse();

		starsText = string.Empty + starsText;

		if (TextStrings.IsRTL)
			starsText = starsText.Reverse();
		WelrinorDialog.Instance.Show(string.Format(TextStrings.Get(rowIds.ID_EARNED_STARS_TEXT),starsText)+
			"\n"+TextStrings.Get(rowIds.ID_EARNED_STARS_TEXT_NEW), 
			TextStrings.Get(rowIds.ID_EARNED_STARS),null,true,  
			SpriteLoader.Instance.iconStarPopUp, 
			TweenMe.ShowEffect.Scale0to1, 
			WelrinorPivot.None, "earn star2",true, DialogPfxMat,false,false).Closed+=(res)=>
		{
		};
	}

	int GetStarCountForRegion(int level)
	{
		// Integer division truncates, so level 45 gives 44/20 = 2 and a capacity of 180. Levels 1
		// to 20 give 60.
		return (level - 1) / 20 * 60 + 60;
	}
}
