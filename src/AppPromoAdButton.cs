/*
 * Shows a cross-promotion button for another app, but only once the player has unlocked enough
 * levels and that app's icon has downloaded. Start hides the button, shows backupButton, and asks
 * AppInstallChecker for an app. DownloadPromoAppIcons fetches that app's least-viewed icon.
 * IconDownloaded swaps the button in, records the view, and requests the next least-viewed icon
 * and interstitial with a callback that only destroys the returned texture. OnClick sends an
 * analytics event and then opens the app or shows CrossPromoUI; with no app, it plays a rewarded
 * video instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System;
using GoogleMobileAds.Api;
using Google2u;
using static Google2u.Localization;
using UnityEngine.SceneManagement;

public class AppPromoAdButton : CancelAutoPlayButton
{
	public Image img;
	public Animation anim;
	public bool directAppStore;
	public WelrinorPivot pivot;
	public WelrinorText gameName;

	PromoApp myApp;
	public GameObject backupButton;

	string iconUrl;

	const int MIN_LEVEL = 16;
	const int SECOND_MIN_LEVEL = 21;

	protected override void Awake () 
	{
		base.Awake ();

		if (img == null) 
		{
			img = GetComponent<Image> ();
		}
	}

	/// <summary>
	/// The game scene needs level 21 and every other scene needs level 16, so a player at level 18
	/// sees the button on the map but not in a game.
	/// </summary>
	int GetMinCrossPromoteLevel()
	{
		if (SceneManager.GetActiveScene().buildIndex == Constants.Levels.GAME)
		{
			return SECOND_MIN_LEVEL;
		}
		return MIN_LEVEL;
	}

	public void Start()
	{
		// The button stays hidden unless IconDownloaded receives a texture, which needs the level
		// check, an app and a non-empty icon URL.
		gameObject.SetActive (false);
		if (backupButton != null) 
		{
			backupButton.SetActive(true);
		}
		if (WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked >= GetMinCrossPromoteLevel()) 
		{
			myApp = WelrinorSingleton<AppInstallChecker> .Instance.GetAppToPromote ();
			if (myApp != null) 
			{
				DownloadPromoAppIcons (myApp);
			}
		}
	}

	void DownloadPromoAppIcons(PromoApp app)
	{
		myApp = app;
		if (gameName != null) 
		{
			gameName.Set(GetRandomName(app.name));
		}
		iconUrl = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed (app.iconUrls);
		if (!string.IsNullOrEmpty (iconUrl))
		{
			WelrinorSingleton<DownloadImage>.Instance.Download (iconUrl, IconDownloaded, false);
		}
	}

	void CacheOnFile(Texture2D icon)
	{
		Destroy (icon);
	}

	void IconDownloaded(Texture2D icon)
	{
		// The Unity null check on this drops icons that arrive after the button has been
		// destroyed.
		if (icon != null && this != null) 
		{
			if (backupButton != null) 
			{
				backupButton.SetActive(false);
			}

			gameObject.SetActive (true);

			img.sprite = WelrinorUILib.SpriteFromTexture2d(icon);
			if (anim != null) 
			{
				anim.Play();
			}
			
			if(!string.IsNullOrEmpty(iconUrl))
			{
				WelrinorSingleton<AppInstallChecker>.Instance.Viewed(iconUrl);
			}
			
			// This runs after Viewed has counted the shown icon, so the least-viewed URL can now
			// be a different one.
			string lowestIcon = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed(myApp.iconUrls);
			if(!string.IsNullOrEmpty(lowestIcon))
			{
				WelrinorSingleton<DownloadImage>.Instance.DownloadValid(lowestIcon, CacheOnFile, false);
			}
			
			string lowestInterstitial = WelrinorSingleton<AppInstallChecker>.Instance.GetLowestViewed(myApp.interstitialUrls);
			if(!string.IsNullOrEmpty(lowestInterstitial))
			{
				WelrinorSingleton<DownloadImage>.Instance.DownloadValid(lowestInterstitial, CacheOnFile, false);
			}
		}
	}

	protected override void OnClick()
	{
		base.OnClick ();
		string levelDir = SceneManager.GetActiveScene().buildIndex == Constants.Levels.MAP ? "MapCrossPromo" : "GameCrossPromo";

		WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Button", "WelrinorCrossPromo", levelDir);

		if (myApp != null)
		{
			// Only players whose analytics max level is at least 41 skip the CrossPromoUI dialog
			// when directAppStore is set.
			if (directAppStore && WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.GetMaxLevel() >= 41)
			{
				WelrinorSingletonSafe<CrossPromoUI>.Instance.OpenApp(myApp);
			}
			else
			{
				WelrinorSingletonSafe<CrossPromoUI>.Instance.Show(myApp, false, pivot);
			}
		}
		else
		{
			WelrinorLog.Error("Showing cross promotion icon for null advertisement");
			WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Ads", "Video", "AppPromoAdButton", 1);
			WelrinorSingleton<AdvManager>.Instance.ShowRewardedVideo();
		}
	}

	public string GetRandomName(string gameName)
	{
		// A roll below 0.75 keeps the real name, 0.8 gives the free-game string, and 0.95 gives
		// the new-game string; a roll of exactly 0.75 also falls through to the new-game string.
		float rand = UnityEngine.Random.value;
		if (rand < 0.75f)
		{
			return gameName; // 75% chance for gameName to be all
		}
		else if (rand > 0.75f && rand < 0.90f)
		{
			return TextStrings.Get(rowIds.ID_FREE_GAME);
		}
		return TextStrings.Get(rowIds.ID_NEW_GAME);
	}
}
