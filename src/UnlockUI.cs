/*
 * Shows one popup that presents a single unlockable item, either as a boost icon or as an animated
 * Spine figure with a title and description. Each Unlock method asks UnlockManager: while the item
 * is locked it shows the name and the level it unlocks at, and once unlocked it lets the title set
 * its own text, shows the name as the description and plays the unlock sound. Every path sets up
 * the Spine figure or the boost and then calls Show, which switches the visible content, runs the
 * open tween and can schedule Close after 10 seconds.
 */
using System;
using Welrinor;
using Spine.Unity;
using UnityEngine;

public class UnlockUI : WelrinorSingletonSafe<UnlockUI>
{
	public const float CHARACTER_UI_OPEN_TWEEN_DELAY_MULTI = 0.6f;

	private const float MAX_LIFE = 10f;

	public PlaneTweener myTweener;

	public G2UText titleText;

	public WelrinorText descriptionText;

	public BoostItem boostItem;

	private float playableCharacterScale = 0.65f;

	private float bossScale = 0.25f;

	private float minibossScale = 0.6f;

	private float minionScale = 0.5f;

	private float bgAnimalScale = 0.45f;

	private float rescuedAnimalScale = 2.5f;

	private RectTransform myRect;

	[SerializeField]
	private GameObject spineParentObject;

	[SerializeField]
	private SkeletonGraphic graphicsSpineAnim;

	[SerializeField]
	private GameObject shadowObj;

	[SerializeField]
	private WelrinorAudioSource welrinorAudioSource;

	private void Awake()
	{
		base.Awake();
		// Passing true finds the BoostItem even while its object is inactive; the tweener object
		// starts hidden until Show opens it.
		boostItem = GetComponentInChildren<BoostItem>(true);
		myTweener.gameObject.SetActive(false);
		myRect = GetComponent<RectTransform>();
	}

	public void UnlockAnimal(Animals toUnlock, WelrinorPivot pivot, bool autoHide = false)
	{
		bool playUnlockClip = false;
		titleText.autoSetText = false;
		if (!UnlockManager.Instance.IsUnlocked(toUnlock))
		{
			titleText.Set(toUnlock.GetName());
			// toUnlock must be a key of animalUnlockMap, since a missing key reads as locked and
			// reaches this lookup.
			descriptionText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_MEET_AT_LEVEL, UnlockManager.Instance.animalUnlockMap[toUnlock]));
		}
		else
		{
			playUnlockClip = true;
			titleText.autoSetText = true;
			titleText.Refresh();
			descriptionText.Set(toUnlock.GetName());
		}
		SetSpineObject(bgAnimalScale * Vector3.one, SpineLoader.Instance.GetSkeletonData(toUnlock), true, 1.05f);
		Show(null, WelrinorPivot.None, false, autoHide, playUnlockClip);
	}

	public void UnlockBoost(BoostType toUnlock, WelrinorPivot pivot, bool autoHide = false)
	{
		bool playUnlockClip = false;
		titleText.autoSetText = false;
		boostItem.me = toUnlock;
		titleText.Set(toUnlock.GetName());
		// A boost absent from boostUnlockMap fails the second check and takes the unlocked branch,
		// so it shows its description and plays the sound.
		if (!UnlockManager.Instance.IsUnlocked(toUnlock) && UnlockManager.Instance.boostUnlockMap.ContainsKey(toUnlock))
		{
			descriptionText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_MEET_AT_LEVEL, UnlockManager.Instance.boostUnlockMap[toUnlock]));
		}
		else
		{
			playUnlockClip = true;
			descriptionText.Set(toUnlock.GetDescription());
		}
		Show(null, pivot, true, autoHide, playUnlockClip);
	}

	public void UnlockCharacterTheme(CharacterTheme toUnlock, WelrinorPivot pivot, bool autoHide = false)
	{
		bool playUnlockClip = false;
		titleText.autoSetText = false;
		if (!UnlockManager.Instance.IsUnlocked(toUnlock) && UnlockManager.Instance.characterThemeUnlockMap.ContainsKey(toUnlock))
		{
			titleText.Set(toUnlock.GetName());
			descriptionText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_MEET_AT_LEVEL, UnlockManager.Instance.characterThemeUnlockMap[toUnlock]));
		}
		else
		{
			playUnlockClip = true;
			titleText.autoSetText = true;
			titleText.Refresh();
			descriptionText.Set(toUnlock.GetName());
		}
		SetSpineObject(playableCharacterScale * Vector3.one, SpineLoader.Instance.GetSkeletonData(toUnlock), showShadow: false);
		Show(null, pivot, false, autoHide, playUnlockClip);
	}

	/// <summary>
	/// Text comes from the caller, and no unlock sound is played.
	/// </summary>
	public void ShowDragonMeet(EnemyTheme toShow, string title, string desc, WelrinorPivot pivot, bool autoHide = false)
	{
		titleText.autoSetText = false;
		titleText.Set(title);
		descriptionText.Set(desc);
		bool isBoss = toShow == EnemyTheme.Boss;
		bool isMiniBoss = toShow == EnemyTheme.Minion_Second;
		// Negating x mirrors the figure and leaves z at 0: Boss gets (-0.25, 0.25, 0),
		// Minion_Second (-0.6, 0.6, 0), any other theme (-0.5, 0.5, 0).
		Vector3 scale = (isBoss ? bossScale : (isMiniBoss ? minibossScale : minionScale)) * (Vector3.right * -1f + Vector3.up);
		SetSpineObject(scale, SpineLoader.Instance.GetSkeletonData(toShow), showShadow: false);
		Show(null, pivot, false, autoHide);
	}

	public void UnlockDragonTheme(EnemyTheme toUnlock, WelrinorPivot pivot, bool autoHide = false)
	{
		print("to unlock dragon theme");
		bool playUnlockClip = false;
		titleText.autoSetText = false;
		if (!UnlockManager.Instance.IsUnlocked(toUnlock) && UnlockManager.Instance.dragonThemeUnlockMap.ContainsKey(toUnlock))
		{
			titleText.Set(toUnlock.GetName());
			descriptionText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_MEET_AT_LEVEL, UnlockManager.Instance.dragonThemeUnlockMap[toUnlock]));
		}
		else
		{
			playUnlockClip = true;
			titleText.autoSetText = true;
			titleText.Refresh();
			descriptionText.Set(toUnlock.GetName());
		}
		bool isBoss = toUnlock == EnemyTheme.Boss;
		bool isMiniBoss = toUnlock == EnemyTheme.Minion_Second;
		Vector3 scale = (isBoss ? bossScale : (isMiniBoss ? minibossScale : minionScale)) * (Vector3.right * -1f + Vector3.up);
		print("to unlock dragon boss" + isBoss + "mini boss" + isMiniBoss);
		SetSpineObject(scale, SpineLoader.Instance.GetSkeletonData(toUnlock), showShadow: false);
		Show(null, WelrinorPivot.None, false, autoHide, playUnlockClip);
	}

	public void UnlockBabyBirdTheme(RescueBirdTheme toUnlock, WelrinorPivot pivot, bool autoHide = false)
	{
		bool playUnlockClip = false;
		titleText.autoSetText = false;
		if (!UnlockManager.Instance.IsUnlocked(toUnlock) && UnlockManager.Instance.babyBirdThemeUnlockMap.ContainsKey(toUnlock))
		{
			titleText.Set(toUnlock.GetName());
			descriptionText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_MEET_AT_LEVEL, UnlockManager.Instance.babyBirdThemeUnlockMap[toUnlock]));
		}
		else
		{
			playUnlockClip = true;
			titleText.autoSetText = true;
			titleText.Refresh();
			descriptionText.Set(toUnlock.GetName());
		}
		SetSpineObject(rescuedAnimalScale * Vector3.one, SpineLoader.Instance.GetSkeletonData(toUnlock));
		Show(null, WelrinorPivot.None, false, autoHide, playUnlockClip);
	}

	private void Show(Action onShow, WelrinorPivot pivot = WelrinorPivot.None, bool isBoost = false, bool autoHide = false, bool playUnlockClip = false)
	{
		// Boost popups show only the BoostItem and all others only the Spine parent; the pivot
		// changes only when one is given, otherwise the last one stays.
		boostItem.gameObject.SetActive(isBoost);
		spineParentObject.SetActive(!isBoost);
		gameObject.SetActive(true);
		if (!pivot.IsNone())
		{
			myRect.pivot = pivot.ToVector2();
		}
		myTweener.Show(delegate
		{
			// this != null uses Unity's destroyed-object check, so the callback is skipped when
			// the popup is gone before the tween ends.
			if (this != null && onShow != null)
			{
				onShow();
			}
		});
		if (autoHide)
		{
			// The timer is bound to this gameObject so LeanTween.cancel in OnDisable drops it;
			// estimated time keeps it running while Time.timeScale is 0.
			LeanTween.delayedCall(gameObject, 10f, (Action)delegate
			{
				Close();
			}).setUseEstimatedTime(useEstimatedTime: true);
		}
		if (playUnlockClip)
		{
			welrinorAudioSource.Play();
		}
	}

	private void SetSpineObject(Vector3 scale, SkeletonDataAsset skeletonDataAsset, bool showShadow = true, float change_in_y = 1f)
	{
		shadowObj.SetActive(showShadow);
		graphicsSpineAnim.transform.localScale = scale;
		graphicsSpineAnim.skeletonDataAsset = skeletonDataAsset;
		// Rebuilds the skeleton from the newly assigned asset, which must happen before
		// AnimationState is used below.
		graphicsSpineAnim.Initialize(overwrite: true);
		print("character====" + graphicsSpineAnim.skeletonDataAsset.name);
		// The looping animation is chosen by substring of the asset name, checked in this order,
		// with Idle for every other asset.
		if (graphicsSpineAnim.skeletonDataAsset.name.Contains("Wander"))
		{
			graphicsSpineAnim.AnimationState.SetAnimation(0, "Flying", loop: true);
		}
		else if (graphicsSpineAnim.skeletonDataAsset.name.Contains("lly"))
		{
			graphicsSpineAnim.AnimationState.SetAnimation(0, "Character_Selection", loop: true);
		}
		else
		{
			graphicsSpineAnim.AnimationState.SetAnimation(0, "Idle", loop: true);
		}
	}

	public void Close()
	{
		if (this != null)
		{
			// Called directly to cancel a pending auto-hide timer before closing; the Spine parent
			// is hidden only once the close tween completes.
			OnDisable();
			if (CharactersUI.HasInstance)
			{
				CharactersUI.Instance.CloseAll();
			}
			if (myTweener != null)
			{
				myTweener.Close(delegate
				{
					spineParentObject.SetActive(value: false);
				});
			}
		}
	}

	private void OnDisable()
	{
		LeanTween.cancel(gameObject);
	}
}
