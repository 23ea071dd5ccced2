/*
 * Runs the spin wheel screen. Players get a free spin every MY_EVENT_HOURS through an event timer
 * and can buy more with gems at rising prices; the step on the price ladder persists in
 * ObscuredPrefs. Check is the central refresh: it reloads the price step, grants a due free spin,
 * then either shows the buy button with its price or arms the wheel. EnableSpin chooses the prize
 * before the spin and passes the wheel its section plus three callbacks. Tap-down and start lock
 * the UI and spend the spin; finish hands out the prize and runs Check again. WelrinorUpdate polls
 * the timer on every tick.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Welrinor;
using WelrinorFire;
using Google2u;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpinWheelUI : WelrinorUpdater {

	/// <summary>
	/// Shared with SpinWheelButton, which grants the same daily spin from the map.
	/// </summary>
	public const string MY_EVENT_KEY = "SpinWheelEvent";
	public const int MY_EVENT_HOURS = 24;
	public LuckyWheel wheel;
	public TweenMe buySpinButton;
	public Button spinButton;
	public WelrinorText spinNowText;
	public WelrinorText nextFreeSpinText;
	public WelrinorText buySpinPrice;
	public WelrinorText TimerText;
	public WelrinorButtonInteractable close;
	public GameObject Progressbar;

	[SerializeField]
	private Transform spawnPoint;
	[SerializeField]
	private GameObject spinWheelNotification;
	[SerializeField]
	private PlaneTweener spinUITween;
	[SerializeField]
	private TweenMe coinUIObj;

	/// <summary>
	/// Number of spins bought since the last free spin, used as the index into
	/// AppConfig.SPIN_WHEEL_COST. It is saved under BUY_INDEX_KEY and reset to 0 by each free spin.
	/// </summary>
	int buyIndex;

	public const string BUY_INDEX_KEY = "SpinWheelUI.buyIndex";
	bool isWheelSpinning;

	/// <summary>
	/// Multiplier applied to every spin price in GetSpinPrice.
	/// </summary>
	float configAdjustFactor = 1f;

	void Awake() {
		if(nextFreeSpinText != null) {
			SetEnableSpinTimer(false);
		}
		configAdjustFactor = AppConfig.ConfigAdjustFactor;
		Check();
	}

	public void EnableSpin () {
		if(ItemManager.Spins > 0 && !isWheelSpinning) {
			// The prize comes from GiftManager before the wheel turns, and the wheel is given the
			// matching section.
			GiftManager.GiftType myGiftType = GetExpectedPrize();
			wheel.Initialize(GetSection(myGiftType), OnTapDownOnWheel, OnWheelStarted, OnWheelFinished);
		}
	}

	GiftManager.GiftType GetExpectedPrize() {
		GiftManager gm = WelrinorSingleton<GiftManager>.Instance;
		GiftManager.GiftReward gr = gm.GetRandomGift(true, true, true,false);
		return gr.type;
	}

	int GetMyQuantity(GiftManager.GiftType myGiftType) {
		switch(myGiftType) {
			case GiftManager.GiftType.GEMS:
				// The gem amount is picked at random from one of three lists: the first-gift list,
				// the list for users with any in-app spend above zero, or the free-user list.
				return WelrinorRandom.pickRandom(GiftUI.IsFirstGift(ReasonLabel.SpinWheelGift) ? AppConfig.FirstGoldGift.GoldGiftSpinWheel : (WelrinorSingleton<LocalAnalytics>.Instance.GetDollarsInAppPurchase() > 0 ? AppConfig.GoldGiftSpinWheel : AppConfig.GoldGiftSpinWheel_FreeUser));
			case GiftManager.GiftType.LIFE:
				// Tops lives up to the cap, with a minimum of one. With a cap of 5, 2 lives give
				// 3, and full lives give 1.
				return Mathf.Max(1,ItemManager.CapOfLife - ItemManager.Lifes);
			default:
				return 1;
		}
	}

	public GiftManager.GiftType GetPrize (int section) {

		// Exact inverse of GetSection over sections 0 to 7, so the two switches must change
		// together. Any other section logs an error and falls back to GEMS.
		switch(section) {
			case 0:
				return GiftManager.GiftType.GEMS;
			case 1:
				return GiftManager.GiftType.JACKPOT;
			case 2:
				return GiftManager.GiftType.FIREBALL;
			case 3:
				return GiftManager.GiftType.BOMB;
			case 4:
				return GiftManager.GiftType.ARROW;
			case 5:
				return GiftManager.GiftType.SNAKE;
			case 6:
				return GiftManager.GiftType.LIFE;
			case 7:
				return GiftManager.GiftType.COLORFUL;
			default:
				WelrinorLog.Error("SpinWheelUI.GetPrize : Invalid section: " + section);
				return GiftManager.GiftType.GEMS;
		}
	}

	public int GetSection (GiftManager.GiftType gift) {
		switch(gift) {
			case GiftManager.GiftType.GEMS:
				return 0;
			case GiftManager.GiftType.JACKPOT:
				return 1;
			case GiftManager.GiftType.FIREBALL:
				return 2;
			case GiftManager.GiftType.BOMB:
				return 3;
			case GiftManager.GiftType.ARROW:
				return 4;
			case GiftManager.GiftType.SNAKE:
				return 5;
			case GiftManager.GiftType.LIFE:
				return 6;
			case GiftManager.GiftType.COLORFUL:
				return 7;
			default:
				WelrinorLog.Error("SpinWheelUI.GetSection : Invalid GiftType: " + gift);
				return 0;
		}
	}

	void OnTapDownOnWheel () {
		isWheelSpinning = true;
		spinButton.interactable = false;
		close.IsInteractable = false;
	}

	/// <summary>
	/// The spin is spent when the wheel actually starts, not on tap-down.
	/// </summary>
	void OnWheelStarted () {
		isWheelSpinning = true;
		spinButton.interactable = false;
		spinNowText.Set(string.Empty);
		WelrinorSingleton<ItemManager>.Instance.SpendSpin(1);
	}

	GiftManager.GiftReward newGiftReward (GiftManager.GiftType giftType) {
		return new GiftManager.GiftReward(giftType, GetMyQuantity(giftType), ReasonLabel.SpinWheelGift);
	}

	void OnWheelFinished (int section) {

		GiftManager.GiftType prize = GetPrize(section);
		WelrinorLog.Warn("OnWheelFinished.Reward: " + prize);

		// A GEMS result gives a three-gift bundle through GiftUI. The first gift is a life top-up
		// if lives are below the cap, otherwise a random unlocked boost; then come gems and a
		// second random unlocked boost.
		if(prize == GiftManager.GiftType.GEMS) {
			List<GiftManager.GiftReward> gifts = new List<GiftManager.GiftReward>();

			if(ItemManager.Lifes < ItemManager.CapOfLife) {
				gifts.Add(newGiftReward(GiftManager.GiftType.LIFE));
			}
			else {
				gifts.Add(CheckUnlockedGift());
			}
			gifts.Add(newGiftReward(GiftManager.GiftType.GEMS));
			gifts.Add(CheckUnlockedGift());

			WelrinorSingletonScene<GiftUI>.Instance.GiveGifts(gifts);
		}
		else {
			// Every other section gives one gift, spawned at spawnPoint.
			GiftManager.GiftReward gift = newGiftReward(prize);
			WelrinorSingleton<GiftManager>.Instance.GiveGift(gift, spawnPoint.position);
		}

		Check();

		spinNowText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SPIN_NOW));
		spinButton.interactable = true;
		// The spinning flag is cleared last, after Check has already run above.
		isWheelSpinning = false;
	}

	/// <summary>
	/// Collects only the boosts UnlockManager reports as unlocked, then picks one of them at
	/// random.
	/// </summary>
	GiftManager.GiftReward CheckUnlockedGift () {
		List<GiftManager.GiftType> avaibleGifts = new List<GiftManager.GiftType>();

		if(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Bomb)) {
			avaibleGifts.Add(GiftManager.GiftType.BOMB);
		}
		if(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Arrow)) {
			avaibleGifts.Add(GiftManager.GiftType.ARROW);
		}
		if(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Snake)) {
			avaibleGifts.Add(GiftManager.GiftType.SNAKE);
		}
		if(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Fireball)) {
			avaibleGifts.Add(GiftManager.GiftType.FIREBALL);
		}
		if(WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(BoostType.Magic)) {
			avaibleGifts.Add(GiftManager.GiftType.COLORFUL);
		}

		return newGiftReward(WelrinorRandom.pickRandom(avaibleGifts));
	}

	void Check () {
		ReadBuyIndex();

		// Due timer: restart the 24-hour countdown first, then add the free spin, which also
		// resets the price step.
		if(WelrinorSingleton<WelrinorEventManager>.Instance.IsReady(MY_EVENT_KEY)) {
			// Add more Spin
			WelrinorSingleton<WelrinorEventManager>.Instance.ResetRegisterEventHours(MY_EVENT_KEY, MY_EVENT_HOURS);
			AddFreeSpin();
		}

		// With no spins left, the current price is shown on the buy button and the coin display is
		// brought in.
		if(ItemManager.Spins == 0) {
			buySpinPrice.Set(GetSpinPrice().ToString());
			buySpinButton.Show();
			if(!coinUIObj.gameObject.activeSelf) {
				coinUIObj.Show();
			}
		}
		else {
			buySpinButton.Close(() => {
				// The close callback runs after the tween, when the screen may already be
				// destroyed, hence the null checks.
				if(this != null && buySpinButton != null) {
					buySpinButton.gameObject.SetActive(false);
				}
			});
			// The coin display hides 1.5 s later.
			LeanTween.delayedCall(gameObject, 1.5f, () => coinUIObj.CloseDisable());
			EnableSpin();
			SetEnableSpinTimer(false);
		}
	}

	public void BuySpinClicked () {
		int price = GetSpinPrice();
		// If the gems cannot be spent, the purchase is dropped and the gem shop popup opens
		// instead.
		if(WelrinorSingleton<ItemManager>.Instance.TrySpendGems(price, ReasonLabel.SpinWheelBuy)) {
			AddPurchasedSpin();
			// Check then hides the buy button and arms the wheel for the new spin.
			Check();
		} else {
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "SpinWheel");
		}
	}

	protected override void WelrinorUpdate () {
		base.WelrinorUpdate();

		if(WelrinorSingleton<WelrinorEventManager>.Instance.IsReady(MY_EVENT_KEY, false)) {
			Check();
		}

		// The timer panel stays hidden while spins are held or the wheel is turning. When
		// CanRewardSpinWheel is true it shows the countdown; otherwise it shows "..." with no
		// time.
		if(ItemManager.Spins > 0 || isWheelSpinning) {
			SetEnableSpinTimer(false);
		}
		else if(WelrinorSingleton<ItemManager>.Instance.CanRewardSpinWheel()) {
			SetEnableSpinTimer(true);
			nextFreeSpinText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_WHEEL_FREE_SPIN, ":"));
			TimerText.Set(WelrinorSingleton<WelrinorEventManager>.Instance.GetTimeRemaining(MY_EVENT_KEY).ToWelrinorString());
		}
		else {
			SetEnableSpinTimer(true);
			nextFreeSpinText.Set("...");
			TimerText.Set(string.Empty);
		}

		// Closing is blocked for as long as the wheel is turning.
		close.IsInteractable = !isWheelSpinning;
	}

	void AddFreeSpin () {
		// A free spin moves the price back to the first step on the ladder.
		buyIndex = 0;
		WelrinorSingleton<ItemManager>.Instance.AddSpin(1, true);
		BuyIndexChanged();
	}

	void AddPurchasedSpin () {
		buyIndex++;
		WelrinorSingleton<ItemManager>.Instance.AddSpin(1, false);
		BuyIndexChanged();
	}

	int GetSpinPrice () {
		// Clamps the step to the last price, so further purchases stay at the top price. With 3
		// costs and buyIndex 5, the index becomes 2, and that clamped value is written back to the
		// field.
		if(buyIndex >= AppConfig.SPIN_WHEEL_COST.Length)
			buyIndex = AppConfig.SPIN_WHEEL_COST.Length - 1;
		// The cast truncates the result. A factor of 1.5 on a cost of 25 gives 37.
		return (int)(configAdjustFactor * AppConfig.SPIN_WHEEL_COST[buyIndex]);
	}

	void BuyIndexChanged () {
		ObscuredPrefs.SetInt(BUY_INDEX_KEY, buyIndex);
	}

	void ReadBuyIndex () {
		buyIndex = ObscuredPrefs.GetInt(BUY_INDEX_KEY, 0);
	}

	void SetEnableSpinTimer (bool value) {
		// The progress bar is shown exactly when the timer panel and notification are hidden.
		nextFreeSpinText.transform.parent.gameObject.SetActive(value);
		spinWheelNotification.SetActive(value);
		Progressbar.SetActive(!value);
	}

	public void Show() {
		spinUITween.Show(() => {
			// The coin display appears after the show tween only when no spins remain, because
			// that is when buying is possible.
			if(ItemManager.Spins == 0) {
				coinUIObj.Show();
			}
		});
	}

	public void CloseSpinWheel() {
		wheel.ForceButtonStatus(false);
		// The wheel's button is disabled first, and the panel's CloseDisable runs as the
		// completion of the coin display's close.
		coinUIObj.Close(spinUITween.CloseDisable);
	}
}
