/*
 * Tracks how many of each boost the player owns, and which pre-level boosts are picked for the
 * next level. Counts live in boostPurchased. Initialize loads them lazily from ObscuredPrefs as
 * JSON, through Check, and Save writes them back. AddBoost, BuyBoost and SpendBoost change the
 * counts and raise BoostChanged. The selection in preLevelBoosts is filled through
 * TogglePreLevelBoost, AddFreeAwardedBoost and CheckForValidBoost, and MarkPreLevelBoostUsed pays
 * for it. The coroutine that LevelStarted starts then hands the selection out in turn and clears
 * it at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;
using WelrinorFire;
using Request;
using UnityEngine;

public class BoostManager : WelrinorSingleton<BoostManager>
{
	/// <summary>
	/// Owned count per boost. After Initialize it holds a key for every BoostType, and AddBoost,
	/// SpendBoost and the Have methods rely on that when they index it directly.
	/// </summary>
	public Dictionary<BoostType, int> boostPurchased;

	private const string PP_KEY = "ppKeyBoostPurchased";

	/// <summary>
	/// These two pack sizes are what BuyBoostItemUI prices as free for an unlocked boost: this one
	/// for gameplay boosts, FREE_PRELEVEL_BOOST_COUNT for all others.
	/// </summary>
	public static int FREE_INGAME_BOOST_COUNT = 2;

	public static int FREE_PRELEVEL_BOOST_COUNT = 2;

	/// <summary>
	/// Boosts chosen for the coming level. The toggle, validation, spending and award methods all
	/// share it, and an award coroutine empties it when it ends.
	/// </summary>
	public List<BoostType> preLevelBoosts = new List<BoostType>();

	/// <summary>
	/// Starts as an empty delegate, so it can be invoked without a null check whether or not
	/// anything has subscribed.
	/// </summary>
	public static Action BoostChanged = delegate
	{
	};

	private int? unlockedBoostCount = null;

	/// <summary>
	/// Hands out the selected boosts one by one in enum order after spawnDelay, with touch input
	/// off until it finishes. Each award waits for its effect. Arrow waits a fixed 1.5 s. PlusBalls
	/// waits until the gameplay controller reports its power complete, plus 0.5 s. Splash waits
	/// until its power completes. Other types follow at once.
	/// </summary>
	private IEnumerator AwardPreLevelBoosters(float spawnDelay)
	{
		// The boost UnlockManager ties to the current level; AwardBoost receives true for the
		// entry that matches it.
		var levelBooster = WelrinorSingleton<UnlockManager>.Instance.ToUnlockBoost(GlobalData.GetCurrentLevel());
		var index = 0;
		WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = false;
		// With an empty list nothing yields, so touch is switched back on in the same frame it was
		// switched off.
		if (preLevelBoosts.Count > 0)
		{
			preLevelBoosts.Sort();
			yield return new WaitForSeconds(spawnDelay);
			while (index < preLevelBoosts.Count)
			{
				var boost = preLevelBoosts[index];
				WelrinorSingletonSafe<BoostDialogUI>.Instance.AwardBoost(boost, levelBooster == boost);
				if (boost == BoostType.Arrow)
				{
					yield return new WaitForSeconds(1.5f);
				}
				else if (boost == BoostType.PlusBalls)
				{
					yield return new WaitUntil(WelrinorSingletonScene<GameplayController>.Instance.IsPlusBubblePowerComplete);
					yield return new WaitForSeconds(0.5f);
				}
				else if (boost == BoostType.Splash)
				{
					yield return new WaitUntil(WelrinorSingletonScene<GameplayController>.Instance.IsSplashPowerComplete);
				}

				index++;
			}
		}

		WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = true;
		// Once this runs, MarkPreLevelBoostUsed finds nothing left to spend.
		preLevelBoosts.Clear();
		BoostChanged();
	}

	/// <summary>
	/// Award path for non-normal levels. There is no sort, and only Sheild (2 s pause) and
	/// DoubleCollectiable (1 s pause) are awarded. Any other entry is skipped but is still cleared
	/// with the rest.
	/// </summary>
	private IEnumerator AwardNeverlandBoosters(float spawnDelay)
	{
		var index = 0;
		WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = false;
		if (preLevelBoosts.Count > 0)
		{
			yield return new WaitForSeconds(spawnDelay);
			while (index < preLevelBoosts.Count)
			{
				var boost = preLevelBoosts[index];
				if (boost == BoostType.Sheild)
				{
					WelrinorSingletonSafe<BoostDialogUI>.Instance.AwardBoost(boost);
					yield return new WaitForSeconds(2f);
				}
				else if (boost == BoostType.DoubleCollectiable)
				{
					WelrinorSingletonSafe<BoostDialogUI>.Instance.AwardBoost(boost);
					yield return new WaitForSeconds(1f);
				}

				index++;
			}
		}

		WelrinorSingletonScene<GameplayController>.Instance.IsGameTouchActive = true;
		preLevelBoosts.Clear();
		BoostChanged();
	}

	/// <summary>
	/// Picks the award coroutine by level kind; spawnDelay is the pause before the first award.
	/// </summary>
	public void LevelStarted(float spawnDelay = 0.25f, bool isNormalLevel = true)
	{
		if (isNormalLevel)
			StartCoroutine(AwardPreLevelBoosters(spawnDelay));
		else
			StartCoroutine(AwardNeverlandBoosters(spawnDelay));
	}

	public bool IsAnyPreLevelBoostActivated()
	{
		return preLevelBoosts != null && preLevelBoosts.Count > 0;
	}

	/// <summary>
	/// A boost that is not a pre-level boost logs an error and reports as not selected.
	/// </summary>
	public bool IsPreLevelBoostActivated(BoostType boost)
	{
		if (!boost.IsPreLevelBoost())
		{
			WelrinorLog.Error("Asking me to activate boost : " + boost.ToString() + " before level started..");
			return false;
		}

		return preLevelBoosts.Contains(boost);
	}


	/// <summary>
	/// Selects or deselects a pre-level boost: a second toggle of the same boost removes it.
	/// </summary>
	public void TogglePreLevelBoost(BoostType boost, bool addBack)
	{
		if (!boost.IsPreLevelBoost())
		{
			WelrinorLog.Error("Asking me to activate boost : " + boost.ToString() + " before level started..");
			return;
		}

		if (preLevelBoosts.Contains(boost))
		{
			preLevelBoosts.Remove(boost);
		}
		else
		{
			var containNeverlandBoost = false;
			preLevelBoosts.ForEach(x =>
			{
				if (x.IsNeverlandBoost())
					containNeverlandBoost = true;
			});
			// The XOR is true when the list's kind and the new boost's kind differ, for example
			// the list holds a Neverland boost and the new one is not. The list is then cleared so
			// the two kinds never mix. One Neverland entry is enough to set the list's kind.
			var containNeverlandBoosterAndBoostRecievedIsOfDiffType = containNeverlandBoost ^ boost.IsNeverlandBoost();
			if (containNeverlandBoosterAndBoostRecievedIsOfDiffType)
				preLevelBoosts.Clear();
			preLevelBoosts.Add(boost);

		}

		BoostChanged();
	}

	/// <summary>
	/// Rebuilds boostPurchased from the saved JSON, starting empty if the key is missing or the
	/// JSON gives null.
	/// </summary>
	public void Initialize()
	{
		boostPurchased = null;

		if (ObscuredPrefs.HasKey(PP_KEY))
		{
			boostPurchased = WelrinorJsonConvert.DeserializeObject<Dictionary<BoostType, int>>(ObscuredPrefs.GetString(PP_KEY));
		}

		if (boostPurchased == null)
		{
			boostPurchased = new Dictionary<BoostType, int>();
		}

		// Adds every enum value not yet saved, starting Neverland boosts at 1 and the rest at 0;
		// saved counts stay as they were.
		var allBoosts = (BoostType[])Enum.GetValues(typeof(BoostType));
		foreach (var item in allBoosts)
		{
			if (!boostPurchased.ContainsKey(item))
			{
				boostPurchased.Add(item, item.IsNeverlandBoost() ? 1 : 0);
			}
		}

		BoostChanged();
	}

	/// <summary>
	/// Stores the whole count dictionary as one JSON string under the key Initialize reads.
	/// </summary>
	protected override void Save()
	{
		base.Save();
		ObscuredPrefs.SetString(PP_KEY, Newtonsoft.Json.JsonConvert.SerializeObject(boostPurchased));
	}

	/// <summary>
	/// Lazy load: whichever method first touches the counts triggers Initialize if it has not run
	/// yet.
	/// </summary>
	private void Check()
	{
		if (boostPurchased == null)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Base gem price of one boost. The last five come from AppConfig, and an unlisted type logs an
	/// error and returns 0.
	/// </summary>
	public int GetOrigCost(BoostType myBoost)
	{
		Check();
		switch (myBoost)
		{
			case BoostType.Magic:
				return 35;
			case BoostType.Bomb:
				return 35;
			case BoostType.Arrow:
				return 35;
			case BoostType.PeekUp:
				return 25;
			case BoostType.ThreeBubbles:
				return 35;
			case BoostType.DoubleScore:
				return 35;
			case BoostType.Fireball:
				return 40;
			case BoostType.Snake:
				return 40;
			case BoostType.PlusBalls:
				return 35;
			case BoostType.Splash:
				return 35;
			case BoostType.Freeze:
				return AppConfig.BoostCost.FREEZE;
			case BoostType.SuperBomb:
				return AppConfig.BoostCost.SUPER_BOMB;
			case BoostType.Parachute:
				return AppConfig.BoostCost.PARACHUTE;
			case BoostType.Sheild:
				return AppConfig.BoostCost.SHEILD;
			case BoostType.DoubleCollectiable:
				return AppConfig.BoostCost.DOUBLE_KEY;
		}

		WelrinorLog.Error("Asking cost for unknown boost: " + myBoost);
		return 0;
	}

	public int GetBoostCount(BoostType myBoost)
	{
		Check();
		if (boostPurchased.ContainsKey(myBoost))
		{
			return boostPurchased[myBoost];
		}

		return 0;
	}

	/// <summary>
	/// Analytics are sent before the count changes. Types without a case below get no toast even
	/// when showToast is set.
	/// </summary>
	public void AddBoost(BoostType boost, int quantity = 1, bool showToast = false, ReasonLabel reasonLabel = ReasonLabel.Unknown, bool playAudio = true)
	{
		Check();
		// track added boost
		WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Boost", boost.ToString(), reasonLabel.ToString(), quantity);
		WelrinorFirebaseAnalytics.SendBoostAddedHit(boost, reasonLabel.ToString(), quantity);
		// Indexes directly, relying on Initialize having created the key.
		boostPurchased[boost] += quantity;
		if (showToast)
		{
			if (boost == BoostType.Bomb)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_BOMB, quantity));
			}
			else if (boost == BoostType.Magic)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_MAGIC, quantity));
			}
			else if (boost == BoostType.Arrow)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_ARROW, quantity));
			}
			else if (boost == BoostType.PeekUp)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_PEEK, quantity));
			}
			else if (boost == BoostType.ThreeBubbles)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_THREE_BUBBLE, quantity));
			}
			else if (boost == BoostType.Fireball)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_FIREBALL, quantity));
			}
			else if (boost == BoostType.Snake)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_SNAKE, quantity));
			}
			else if (boost == BoostType.PlusBalls)
			{
				// The plus-balls text also receives GameplayController.PLUS_BALLS as a second
				// format argument.
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_PLUS_BALLS, quantity, GameplayController.PLUS_BALLS));
			}
			else if (boost == BoostType.Splash)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_SPLASH_ADDED, quantity));
			}
			else if (boost == BoostType.Freeze)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_FREEZE_ADDED, quantity));
			}
			else if (boost == BoostType.SuperBomb)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_SUPER_BOMB_ADDED, quantity));
			}
			else if (boost == BoostType.Parachute)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_PARACHUTE_ADDED, quantity));
			}
			else if (boost == BoostType.Sheild)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_SHIELD_ADDED, quantity));
			}
			else if (boost == BoostType.DoubleCollectiable)
			{
				WelrinorSingletonSafe<WelrinorToast>.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_DOUBLE_KEYS_ADDED, quantity));
			}
		}

		if (playAudio)
			WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(BaseManager.GetInstance().sfxReward.boostAdded);
		BoostChanged();
	}

	/// <summary>
	/// Returns true only when the gems were spent; the boost is then added without a toast.
	/// </summary>
	public bool BuyBoost(BoostType boost, int quantity, int price)
	{
		Check();

		// A zero price stands only for unlocked boosts, which BuyBoostItemUI offers free.
		// Otherwise it becomes list price: for example, 3 PeekUp at 25 each cost 75 gems.
		if (price == 0 && !boost.IsUnlocked(true))
		{
			WelrinorLog.Error("Price is zero");
			price = quantity * GetOrigCost(boost);
		}

		if (WelrinorSingleton<ItemManager>.Instance.TrySpendGems(price, boost.ToString() + ReasonLabel.BoostBuy.ToString()))
		{
			AddBoost(boost, quantity, false, ReasonLabel.Purchased);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses up one boost if any are owned and returns false at zero, so the count never drops below
	/// zero here.
	/// </summary>
	public bool SpendBoost(BoostType boost, string reasonLabel = "Unknown")
	{
		Check();

		if (boostPurchased[boost] > 0)
		{
			WelrinorLog.Info("Awarding boost: " + boost.ToString());
			boostPurchased[boost]--;
			// track boost spend
			WelrinorFirebaseAnalytics.SendBoostSpendHit(boost, GlobalData.GetCurrentLevel());
			BoostChanged();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Spends one of each selected boost and passes over entries with none owned. The list stays in
	/// place for the award coroutine.
	/// </summary>
	public void MarkPreLevelBoostUsed()
	{
		if (preLevelBoosts.Count > 0)
		{
			preLevelBoosts.ForEach(boostType =>
			{
				SpendBoost(boostType);
			});
		}
	}

	/// <summary>
	/// Adds a boost without TogglePreLevelBoost's kind checks and without raising BoostChanged; a
	/// boost already present is ignored.
	/// </summary>
	public void AddFreeAwardedBoost(BoostType freeBoostType)
	{
		if (preLevelBoosts.Contains(freeBoostType))
			return;

		preLevelBoosts.Add(freeBoostType);
	}

	public void ClearSelectedBooster()
	{
		if (preLevelBoosts.Count <= 0)
			return;

		preLevelBoosts.Clear();
	}

	/// <summary>
	/// checks for the boosts type is valid meaning we cannot use boosts of mix type, either newland or pre level boosts have to be there
	/// </summary>
	public void CheckForValidBoost(bool checkForNeverlandboost)
	{
		// Keeps only boosts whose Neverland flag equals checkForNeverlandboost. index counts the
		// original items, and rIndex reads the live list. rIndex advances only on a keep, because
		// RemoveAt shifts the next item into its slot. Example: [N1, P, N2] with true keeps N1
		// (rIndex becomes 1), removes P, then finds N2 at 1 and keeps it, giving [N1, N2].
		var listCount = preLevelBoosts.Count;
		var index = 0;
		var rIndex = 0;
		while (index < listCount)
		{
			var containNeverlanboostAndBoostRecievedIsOfDiffType = checkForNeverlandboost ^ preLevelBoosts[rIndex].IsNeverlandBoost();
			if (containNeverlanboostAndBoostRecievedIsOfDiffType)
				preLevelBoosts.RemoveAt(rIndex);
			else
				rIndex++;
			index++;
		}

	}

	/// <summary>
	/// True if any of the three listed pre-level boosts is owned. It reads boostPurchased directly,
	/// so the counts must already be loaded.
	/// </summary>
	public bool HavePreLevelBoosts()
	{
		return (
		   boostPurchased[BoostType.Arrow] != 0 ||
		   boostPurchased[BoostType.PlusBalls] != 0 ||
		   boostPurchased[BoostType.Splash] != 0
		);
	}

	/// <summary>
	/// The same check over the five Neverland boost counts.
	/// </summary>
	public bool HaveNeverlandBoosts()
	{
		return (
			boostPurchased[BoostType.Freeze] != 0 ||
			boostPurchased[BoostType.Parachute] != 0 ||
			boostPurchased[BoostType.SuperBomb] != 0 ||
			boostPurchased[BoostType.Sheild] != 0 ||
			boostPurchased[BoostType.DoubleCollectiable] != 0
		);
	}
}
