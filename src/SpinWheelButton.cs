/*
 * Map button that opens the spin wheel screen. On enable it picks the lock or unlock material for
 * its images by comparing the highest unlocked level with the wheel's unlock level; test builds
 * are always unlocked. When unlocked, it grants any due daily spin and follows spin-count changes
 * to run a rotation animation while spins remain. A click creates the SpinWheelUI prefab once,
 * caches it and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using System.Collections.Generic;
using WelrinorFire;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpinWheelButton : CancelAutoPlayButton {

	public GiftUI giftUI;
	public Transform parent;

	[SerializeField]
	private RotatingBackground rotatingAnim;
	[SerializeField]
	private Material unlockMaterial;
	[SerializeField]
	private Material lockMaterial;

	private SpinWheelUI spinWheelUI;
	private string resourceName = "SpinWheelUI";

	void OnEnable () {
		base.OnEnable();

		bool isLocked = !AppConfig.TEST && WelrinorSingleton<UnlockManager>.Instance.MaxLevelUnlocked < UnlockManager.SpinWheelUnlockLevel;
		List<Image> images = new List<Image>(GetComponentsInChildren<Image>(true));
		// Null results are skipped in the loop below, since GetComponent returns null when this
		// object has no Image.
		images.Add(GetComponent<Image>());
		images.ForEach(delegate(Image x) {
			if(x != null) x.material = isLocked ? lockMaterial : unlockMaterial;
		});

		// The rotation runs only when the button is unlocked and at least one spin is held.
		rotatingAnim.enabled = !isLocked && ItemManager.Spins > 0;
		button.enabled = !isLocked;
		// A locked button neither grants a spin nor subscribes to spin changes.
		if(isLocked)
			return;

		CheckAddSpin();

		// Unsubscribing first means repeated enables never register Check twice.
		ItemManager.SpinsChanged -= Check;
		ItemManager.SpinsChanged += Check;
		Check();
	}

	void OnDisable () {
		base.OnDisable();
		ItemManager.SpinsChanged -= Check;
	}

	private void CheckAddSpin () {
		// Grants the daily free spin from the map, restarts the 24-hour timer and resets the buy
		// price before the wheel screen is ever opened.
		if(WelrinorSingleton<ItemManager>.Instance.CanRewardSpinWheel() && WelrinorSingleton<WelrinorEventManager>.Instance.IsReady(SpinWheelUI.MY_EVENT_KEY)) {
			WelrinorSingleton<WelrinorEventManager>.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, SpinWheelUI.MY_EVENT_HOURS);
			ObscuredPrefs.SetInt(SpinWheelUI.BUY_INDEX_KEY, 0);
			WelrinorSingleton<ItemManager>.Instance.AddSpin(1, true);
		}
	}

	private void Check () {
		rotatingAnim.enabled = ItemManager.Spins > 0;
		if(!rotatingAnim.enabled) {
			// When no spins remain, the icon is reset to an upright rotation so it does not freeze
			// at an angle.
			rotatingAnim.transform.localEulerAngles = Vector3.zero;
		}
	}

	protected override void OnClick () {
		float delay = 0;

		base.OnClick();

		WelrinorSingleton<WelrinorGoogleAnalytics>.Instance.SendEventHit("Button", "MapButtonClicked", "MapSpinWheel");
		WelrinorFirebaseAnalytics.SendButtonHit("SpinWheel", "MapButton");

		// Only the first click loads and parents the prefab and waits 0.25 s. Later clicks reuse
		// the cached screen with no delay.
		if(spinWheelUI == null) {
			GameObject uiObj = (GameObject)Instantiate(Resources.Load(resourceName));
			uiObj.name = resourceName;
			uiObj.transform.SetParent(parent, false);
			uiObj.SetActive(false);
			spinWheelUI = uiObj.GetComponent<SpinWheelUI>();
			delay = 0.25f; // On new instance need to wait Start to be called
		}
		// Tying the delayed call to this gameObject lets LeanTween associate the call with the
		// button.
		LeanTween.delayedCall(gameObject, delay, () => spinWheelUI.Show());
	}
}
