/*
 * Drives a theme-browser panel in which a tab picks one of four ordered lists: characters, rescue
 * birds, dragons or animals. Next and Prev step an index through that list, and ShowItem plays a
 * tap sound, resets the view and renders the entry at the index. Each Set overload shows the
 * entry's name and lock state from UnlockManager. Locked characters also get a fill shader value
 * that tracks progress toward their unlock level. SelectClicked applies the current character or
 * dragon through BubbleThemeManager and redraws. Show is the entry point that also adds Random to
 * the character list once the second character is unlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

public class ThemeUI : WelrinorSingletonSafe<ThemeUI>
{

	public PlaneTweener themePlane;
	public WelrinorText titleTxt;
	/// <summary>
	/// Position in the active tab's list. ShowItem wraps it into range before use, so SelectClicked
	/// reads a valid entry.
	/// </summary>
	int index;
	public TabType selectedTab;
	private TabButton[] tabButtons;
	public Image lockedImg;
	public WelrinorText nameText;
	public WelrinorText lockDesc;
	public GameObject lockObj;
	public GameObject selectObj;
	public GameObject selectedObj;
	public CharacterLockedIcons characterLockedIcon;
	public CharacterLockedIcons characterUnlockedIcon;

	float unlockFloatValue;

	public Image unlockImg;
	[SerializeField]
	Material unlockImgMat;
	[SerializeField]
	GameObject shadow;
	[SerializeField]
	AnimationCurve unlockFillCurve;


	/// <summary>
	/// A List, unlike the other orders, so that Show can insert Random at its front.
	/// </summary>
	List<CharacterTheme> characterOrder = new List<CharacterTheme>
		{ CharacterTheme.PlrCharacter_1, CharacterTheme.PlrCharacter_2, CharacterTheme.PlrCharacter_3, CharacterTheme.PlrCharacter_4 };
	RescueBirdTheme[] babyBirdOrder = new RescueBirdTheme[] 
	{RescueBirdTheme.FlyAway_Bird_Pink, RescueBirdTheme.Attacking_Bird_First,
	RescueBirdTheme.FlyAway_Bird_Blue, RescueBirdTheme.FlyAway_Bird_Green,
	RescueBirdTheme.FlyAway_Bird_Yellow, RescueBirdTheme.Attacking_Bird_Second,
	RescueBirdTheme.FlyAway_Bird_Purple, RescueBirdTheme.FlyAway_Bird_Red};
	EnemyTheme[] dragonOrder = new EnemyTheme[]
		{ EnemyTheme.Random, EnemyTheme.Minion_First, EnemyTheme.Minion_Second, EnemyTheme.Boss };

	Animals[] animalsOrder = new Animals[] {
		Animals.AniObsolete3,Animals.Bg_Creature_2,Animals.AniObsolete4,Animals.Bg_Creature_1,
		                                    Animals.AniObsolete1,Animals.AniObsolete2,Animals.Bg_Creature_3,Animals.Bg_Creature_4};

	[SerializeField] WelrinorPivot welrinorPivot;


	[SerializeField] Spine.Unity.SkeletonGraphic skeletonGraphicsAnim;


	/// <summary>
	/// Runs the base singleton Awake, applies the serialized pivot, and starts with the plane
	/// hidden.
	/// </summary>
	private void Awake()
	{
		base.Awake();
		GetComponent<RectTransform>().pivot = welrinorPivot.ToVector2();
		themePlane.gameObject.SetActive(false);
	}

	public void Show()
	{
		unlockImgMat.SetFloat("_Fill",0f);
		
		// The Contains check keeps repeated Show calls from inserting Random twice.
		if (!characterOrder.Contains(CharacterTheme.Random) && UnlockManager.Instance.IsUnlocked(CharacterTheme.PlrCharacter_2))
			characterOrder.Insert(0, CharacterTheme.Random);
		
		ShowTheme(TabType.CHARACTER);
	}

	public void ShowTheme(TabType tabType)
	{
		ShowItemClose();
		// Unity's overloaded comparison makes this false for a destroyed component, so tab setup
		// is skipped in that case.
		if (this != null)
			TabClicked(tabType);

		themePlane.Show(() =>
		{
		});
	}

	/// <summary>
	/// In either branch the spine preview's parent is hidden and the plane is closed.
	/// </summary>
	public void Close()
	{
		if (GlobalData.IsNeverlandActive)
		{
			skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
			themePlane.Close();
		}
		else
		{
			skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
			themePlane.Close();
		}
	}

	/// <summary>
	/// Resets index to 0 so that a new tab opens on its first entry.
	/// </summary>
	public void TabClicked(TabType newType)
	{
		titleTxt.Set(GetName(newType));
		selectedTab = newType;
		index = 0;
		ShowItem();

		// Cached on first use, including inactive children, and reused afterwards.
		if (tabButtons == null)
			tabButtons = GetComponentsInChildren<TabButton>(true);
		foreach (var tb in tabButtons)
		{
			if (tb != null)
			{
				tb.gameObject.SetActive(true);
				tb.TabValueChanged(newType);
			}
		}
	}

	/// <summary>
	/// Only CHARACTER has a title. Any other tab logs an error and returns an empty string.
	/// </summary>
	public static string GetName(TabType tabType)
	{
		switch (tabType)
		{
			case TabType.CHARACTER: return TextStrings.Get(rowIds.ID_CHARACTER);
		}
		Debug.LogError("Invalid tabtype: " + tabType);
		return string.Empty;
	}

	public void Next()
	{
		index++;
		ShowItem();
	}

	/// <summary>
	/// Can drive index to -1, which ShowItem maps to the last entry.
	/// </summary>
	public void Prev()
	{
		index--;
		ShowItem();
	}

	/// <summary>
	/// Hides every item-specific element so that each Set only turns on what it needs.
	/// </summary>
	void ShowItemClose()
	{
		skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
		randomChar.gameObject.SetActive(false);
		lockObj.SetActive(false);
		selectedObj.SetActive(false);
		selectObj.SetActive(false);
		lockedImg.gameObject.SetActive(false);
		nameText.Set(string.Empty);
	}

	void ShowItem()
	{
		BaseManager.Instance.CreatePlayAudioObject(BaseManager.Instance.sfxUI.button, BaseManager.TAP_VOL);
		ShowItemClose();
		if (selectedTab == TabType.CHARACTER)
		{
			// Adding Count before the modulo handles -1. With 5 entries, (-1+5)%5 = 4, and an
			// index of 5 wraps to 0.
			index = (index + characterOrder.Count) % characterOrder.Count;
			Set(characterOrder[index]);
		}
		else if (selectedTab == TabType.BABY_BIRD)
		{
			index = (index + babyBirdOrder.Length) % babyBirdOrder.Length;
			Set(babyBirdOrder[index]);
		}
		else if (selectedTab == TabType.DRAGON)
		{
			index = (index + dragonOrder.Length) % dragonOrder.Length;
			Set(dragonOrder[index]);
		}
		else if (selectedTab == TabType.ANIMALS)
		{
			index = (index + animalsOrder.Length) % animalsOrder.Length;
			Set(animalsOrder[index]);
		}
	}

	/// <summary>
	/// An unlocked character shows its name, preview and select or selected button. A locked one
	/// shows the unlock level, its locked sprite and a progress fill.
	/// </summary>
	void Set(CharacterTheme myTheme)
	{
		if (UnlockManager.Instance.IsUnlocked(myTheme))
		{
			nameText.Set(myTheme.GetName());
			lockedImg.gameObject.SetActive(false);
			selectObj.SetActive(true);
			shadow.SetActive(false);

			// Random has no single skeleton, so its own display is refreshed instead.
			if (myTheme == CharacterTheme.Random)
			{
				randomChar.Refresh();
			}
			else
			{
				SetUnlockedCharacter(myTheme, true);
			}
			unlockImgMat.SetFloat("_Fill",0f);
			// Exactly one of selected and select stays visible, depending on whether this is the
			// active character theme.
			selectedObj.SetActive(myTheme == BubbleThemeManager.Instance.charTheme);
			selectObj.SetActive(myTheme != BubbleThemeManager.Instance.charTheme);
		}
		else
		{
			// The unlock level is read straight from the map, so every character shown while
			// locked needs an entry there.
			int toUnlock = UnlockManager.Instance.characterThemeUnlockMap[myTheme];

			nameText.Set(string.Empty + TextStrings.Get(rowIds.ID_UNLOCK_TEXT) + "   " + toUnlock + string.Empty);
			lockObj.SetActive(true);
			lockedImg.sprite = GetSprite(myTheme);
			unlockImg.sprite = GetSprite(myTheme, false);
			lockedImg.gameObject.SetActive(true);
			shadow.SetActive(false);
			
			// Used only in the log message below.
			int prevCharacterdifficulty = GetPrevCharacterLevel(myTheme);

			float top=0;
			float bottom=0;
			
			// Both values are floats, so the ratio avoids integer division. A max level of 10 and
			// an unlock level of 40 give 0.25, which the curve then maps to the fill.
			bottom = toUnlock;
			top = UnlockManager.Instance.MaxLevelUnlocked;
			
			unlockImgMat.SetFloat("_Fill",0f);
			unlockFloatValue = unlockFillCurve.Evaluate(top / bottom);
			print("This character unlocks at "+toUnlock+"previus buddy is at  "+prevCharacterdifficulty+
				"max unlocked level till now is "+UnlockManager.Instance.MaxLevelUnlocked+
				"so top is"+top+
			"bottom is"+bottom+
			"fill "+unlockFloatValue);
			unlockImgMat.SetFloat("_Fill",unlockFloatValue);
		}
	}

	/// <summary>
	/// Returns the first unlock level, in the map's enumeration order, that is below curChar's
	/// level and above MaxLevelUnlocked, or 0 if there is none. prev stays 0 during the loop, so
	/// the lower bound is just 0. With levels {1, 20, 40}, curChar at 40 and max 10, level 1 is
	/// skipped and 20 is returned.
	/// </summary>
	int GetPrevCharacterLevel(CharacterTheme curChar)
	{
		var toUnlock = UnlockManager.Instance.characterThemeUnlockMap[curChar];
		var prev = 0;
		foreach (var unlockLevel in UnlockManager.Instance.characterThemeUnlockMap.Values)
		{
			if (unlockLevel >= prev && unlockLevel < toUnlock)
			{
				if (unlockLevel <= UnlockManager.Instance.MaxLevelUnlocked)
					continue;
				prev = unlockLevel;
				break;
			}
		}

		return prev;
	}

	/// <summary>
	/// Any theme outside the four player characters, Random included, logs an error and falls back
	/// to character 1's locked sprite, whatever the value of locked.
	/// </summary>
	Sprite GetSprite(CharacterTheme me, bool locked = true)
	{
		switch (me)
		{
			case CharacterTheme.PlrCharacter_1:		return locked ? characterLockedIcon.plrCharacter_1 :characterUnlockedIcon.plrCharacter_1;
			case CharacterTheme.PlrCharacter_2:		return locked ? characterLockedIcon.plrCharacter_2 :characterUnlockedIcon.plrCharacter_2;
			case CharacterTheme.PlrCharacter_3:		return locked ? characterLockedIcon.plrCharacter_3 :characterUnlockedIcon.plrCharacter_3;
			case CharacterTheme.PlrCharacter_4:		return locked ? characterLockedIcon.plrCharacter_4 :characterUnlockedIcon.plrCharacter_4;

		}
		WelrinorLog.Error("TabManager: Unlock Character: " + me);
		return characterLockedIcon.plrCharacter_1;
	}
	/// <summary>
	/// A locked bird shows the level label, with the number appended only when UnlockManager exists
	/// and its map has this theme. The preview is shown in either case.
	/// </summary>
	void Set(RescueBirdTheme myTheme)
	{
		nameText.Set(myTheme.GetName());
		if (!UnlockManager.Instance.IsUnlocked(myTheme))
		{
			lockObj.SetActive(true);
			lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
			if (UnlockManager.HasInstance && UnlockManager.Instance.babyBirdThemeUnlockMap != null && UnlockManager.Instance.babyBirdThemeUnlockMap.ContainsKey(myTheme))
			{
				lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.babyBirdThemeUnlockMap[myTheme]);
			}
		}
		CharactersUI.Instance.Show(myTheme);
	}

	/// <summary>
	/// Works like the bird overload, but an unlocked dragon also shows selected when it is the
	/// current dragon theme, or select otherwise.
	/// </summary>
	void Set(EnemyTheme myTheme)
	{
		nameText.Set(myTheme.GetName());
		if (!UnlockManager.Instance.IsUnlocked(myTheme))
		{
			lockObj.SetActive(true);
			lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));
			if (UnlockManager.HasInstance && UnlockManager.Instance.dragonThemeUnlockMap != null && UnlockManager.Instance.dragonThemeUnlockMap.ContainsKey(myTheme))
			{
				lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.dragonThemeUnlockMap[myTheme]);
			}
		}
		else if (myTheme == BubbleThemeManager.Instance.dragTheme)
		{
			selectedObj.SetActive(true);
		}
		else
		{
			selectObj.SetActive(true);
		}
		CharactersUI.Instance.Show(myTheme);
	}

	/// <summary>
	/// Uses the same lock labelling as the bird overload, for animals.
	/// </summary>
	void Set(Animals myTheme)
	{
		nameText.Set(myTheme.GetName());
		if (!UnlockManager.Instance.IsUnlocked(myTheme))
		{
			lockObj.SetActive(true);
			lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL));

			if (UnlockManager.HasInstance && UnlockManager.Instance.animalUnlockMap != null && UnlockManager.Instance.animalUnlockMap.ContainsKey(myTheme))
			{
				lockDesc.Set(TextStrings.Get(rowIds.ID_LEVEL) + " " + UnlockManager.Instance.animalUnlockMap[myTheme]);
			}
		}
		CharactersUI.Instance.Show(myTheme);
	}

	/// <summary>
	/// Applies the entry at index, and only CHARACTER and DRAGON can be selected. The final
	/// ShowItem redraws so that the select and selected markers reflect the new theme.
	/// </summary>
	public void SelectClicked()
	{
		if (selectedTab == TabType.CHARACTER)
		{
			WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "ThemeCharacterSelected", characterOrder[index].ToString(), -1);
			WelrinorFire.WelrinorFirebaseAnalytics.ThemeCharacterSelected( characterOrder[index]);
			BubbleThemeManager.Instance.SetTheme( characterOrder[index]);
		}
		else if (selectedTab == TabType.DRAGON)
		{
			WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "ThemeDragonSelected", dragonOrder[index].ToString(), -1);
			BubbleThemeManager.Instance.SetTheme( dragonOrder[index]);
		}
		else
		{
			WelrinorLog.Error("Unknown tab: " + selectedTab + " pressing select button");
		}
		ShowItem();
	}

	/// <summary>
	/// NONE matches no branch in ShowItem, so it leaves the item area empty.
	/// </summary>
	public enum TabType
	{
		NONE, 
		CHARACTER, 
		BABY_BIRD, 
		DRAGON, 
		ANIMALS
  
	}
	/// <summary>
	/// Display used for the Random character entry.
	/// </summary>
	[SerializeField]
	RandomCharacterThemeDisplay randomChar;

	/// <summary>
	/// Hides the preview, swaps in the character's skeleton data, reinitializes it and loops
	/// Character_Selection on track 0. It then reveals the preview's parent through its TweenMe or
	/// shows it at once.
	/// </summary>
	public void SetUnlockedCharacter(CharacterTheme characterTheme, bool showTweenEffect)
	{
		skeletonGraphicsAnim.transform.parent.gameObject.SetActive(false);
		skeletonGraphicsAnim.skeletonDataAsset = SpineLoader.Instance.GetSkeletonData(characterTheme);
		skeletonGraphicsAnim.Initialize(true);
		skeletonGraphicsAnim.AnimationState.SetAnimation(0, "Character_Selection", true);
		if (showTweenEffect)
			skeletonGraphicsAnim.transform.parent.gameObject.GetComponent<TweenMe>().Show();
		else
			skeletonGraphicsAnim.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Holds one sprite per player character. One instance serves the locked icons and another the
	/// unlocked ones.
	/// </summary>
	[Serializable]
	public class CharacterLockedIcons
	{
		public Sprite plrCharacter_1;
		public Sprite plrCharacter_2;
		public Sprite plrCharacter_3;
		public Sprite plrCharacter_4;
	}
}
