/*
 * A label that shows total stars against star capacity, refreshed after a delay by UpdateText.
 * When UpdateTextOnChange is set, it follows LevelPlayerPrefs.StarUpdate while enabled. Removing
 * the handler before adding it keeps a single subscription across repeated enables.
 */
using UnityEngine;

public class TotalStarsCounter : WelrinorText
{
	public int totalStars;
	public int totalLevels;
	
	public bool UpdateTextOnChange;
	float Waitime;
  

	int TotalLevels
	{
		get
		{
			int max = UnlockManager.Instance.MaxLevelUnlocked;
			return GetStarCountForRegion(max);
		}
	}

	void OnEnable()
	{
		
		if (UpdateTextOnChange)
		{
			LevelPlayerPrefs.StarUpdate -= UpdateText;
			LevelPlayerPrefs.StarUpdate += UpdateText;
		}
	}

	void OnDisable()
	{
		if (UpdateTextOnChange)
			LevelPlayerPrefs.StarUpdate -= UpdateText;
	}

	void Start()
	{
        totalLevels = LevelPlayerPrefs.GetMaxUnlockedLevel();

		// Shows 0 against the previous level's capacity until the real count arrives.
		Set("0 / "+GetStarCountForRegion(totalLevels-1)+string.Empty);
		UpdateText();
	}

	void UpdateText()
	{
		
			// An update on a region boundary shows after 5 seconds; any other at once.
			Waitime = 0;
			if ((LevelSelectController.NewUnlockedLevel-1) % UnlockManager.WORLD_SIZE == 0)
			{
				print("condition is true");
				Waitime = 5;
			}
			print("condition is not true"+LevelSelectController.NewUnlockedLevel+"max"+UnlockManager.Instance.MaxLevelUnlocked);
			LeanTween.delayedCall(Waitime, () =>
			{
				totalStars = LevelPlayerPrefs.GetTotalStars();
				totalLevels = LevelPlayerPrefs.GetMaxUnlockedLevel();
				if (totalLevels == 5001)
				{
					totalLevels--;
				}
				// The capacity comes from TotalLevels, which reads UnlockManager's max level, not
				// from the totalLevels field set just above.
				Set(string.Empty+totalStars+" / "+TotalLevels);
			});

		
	}

	int GetStarCountForRegion(int level)
	{
		return (level - 1) / 20 * 60 + 60;
	}
}
