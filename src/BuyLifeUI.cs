/*
 * Life refill popup. It listens to ItemManager.LifeChanged while enabled and redraws in one of two
 * layouts, full or refillable. Each update tick refreshes the time-to-full timer. BuyLife spends
 * gems for a full refill and closes the popup, or sends the player to the diamond shop.
 */
using Google2u;
using WelrinorFire;
using UnityEngine;
using Spine.Unity;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

public class BuyLifeUI : WelrinorUpdater
{
	public WelrinorText costText;
	public WelrinorText livecounts;
	public WelrinorText lifeCount;
	public WelrinorText timerStatement;
	public WelrinorText description;
	public GameObject buyButton;
	[SerializeField]WelrinorText titleText;
	private PlaneTweener tweener;
	[SerializeField]SkeletonGraphic host;
	public TweenMe coinUi;
	private RectTransform myRect;
	public GameObject heartTimer;
	public GameObject heartNotification;
	public GameObject heartPurchase;
	public GameObject FullLifeText;
	public RectTransform popupPosition;
	int offeredCost;
	[SerializeField]WelrinorText timerTxt;
	/// <summary>
	/// Scales the life price in GetCost; it is read from AppConfig once in Awake.
	/// </summary>
	private float configAdjustFactor = 1f;
	
	void Awake()
	{
		myRect = GetComponent<RectTransform>();
		tweener = GetComponent<PlaneTweener>();

		configAdjustFactor = AppConfig.ConfigAdjustFactor;
	}
	void OnEnable() 
	{
		base.OnEnable();
		// Removing before adding keeps a single subscription across repeated enables.
		ItemManager.LifeChanged -= CheckLifeStatus;
		ItemManager.LifeChanged += CheckLifeStatus;
	}

	void OnDisable()
	{
		base.OnDisable();
		ItemManager.LifeChanged -= CheckLifeStatus;
	}
	
	/// <summary>
	/// Redraws first so the popup opens with current data. A pivot other than None moves the
	/// popup's anchor point before the tween.
	/// </summary>
	public void Show(WelrinorPivot pivot = WelrinorPivot.None)
	{
		CheckLifeStatus();
		if (!pivot.IsNone())
		{
			myRect.pivot = pivot.ToVector2();
		}
		tweener.Show();
		if(Constants.Levels.IsGame()){
			coinUi.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Lays out one of two states. The full state hides the timer, notification and purchase parts
	/// and places the popup at y 430. The refill state shows them, computes the price and places
	/// the popup at y 665. Both states finish by writing lives over cap into the two counters.
	/// </summary>
	void CheckLifeStatus()
	{
		if (WelrinorSingleton<ItemManager>.Instance.IsLifeFull())
		{
			description.Set(TextStrings.Get(rowIds.ID_LIFE_FULL));
			heartTimer.gameObject.SetActive(false);
			heartNotification.gameObject.SetActive(false);
			heartPurchase.gameObject.SetActive(false);
			FullLifeText.SetActive(true);
			popupPosition.anchoredPosition = new Vector2 (0,430);
			
			if (host != null)
			{
				host.AnimationState.SetAnimation(0, "full lives", true);
			}
			
			titleText.Set(TextStrings.Get(rowIds.ID_FULL_LIFE_NEW));
		}
		else
		{
			titleText.Set(TextStrings.Get(rowIds.ID_REFILL_LIFE));
			if( WelrinorSingleton<ItemManager>.Instance.GetLife() == 0) {
				description.Set(TextStrings.Get(rowIds.ID_OUT_OF_LIVES));
			} else {
				description.Set(TextStrings.Get(rowIds.ID_BUY_FULL_LIFE_TEXT));
			}
			
			if (costText != null)
			{
				// offeredCost is set only here and only when costText exists; BuyLife spends this
				// value.
				offeredCost = GetCost();
				costText.Set(offeredCost.ToString());
			}		

			
			heartTimer.gameObject.SetActive(true);
			heartNotification.gameObject.SetActive(true);
			heartPurchase.gameObject.SetActive(true);
			FullLifeText.SetActive(false);	
			popupPosition.anchoredPosition = new Vector2 (0,665);
			if(host != null)
			{
				host.AnimationState.SetAnimation(0, "heart broken1", true);
			}

		}
		lifeCount.Set(ItemManager.Lifes+"/"+ItemManager.CapOfLife);
		livecounts.Set(ItemManager.Lifes + "/" + ItemManager.CapOfLife);
	}

	/// <summary>
	/// Shows "..." when ItemManager is missing or reports that lives can't be rewarded.
	/// </summary>
	protected override void WelrinorUpdate()
	{
		timerStatement.Set(TextStrings.Get(rowIds.ID_TIME_TO_FULL));
		if (WelrinorSingleton<ItemManager>.HasInstance && WelrinorSingleton<ItemManager>.Instance.CanRewardLives())
		{
			timerTxt.Set(WelrinorSingleton<ItemManager>.Instance.GetTimeToFullLife().ToWelrinorString());
		}
		else
		{
			timerTxt.Set("...");
		}
	}

	public void Close()
	{
		// this != null uses Unity's check for a destroyed component, which matters because Close
		// can arrive from the delayed call in BuyLife.
		if(this != null && tweener != null) {
			tweener.Close();
			if(Constants.Levels.IsGame()){
				coinUi.CloseDisable();
			}
		}
	}

	public void BuyLife()
	{
		if (WelrinorSingleton<ItemManager>.Instance.TrySpendGems(offeredCost, ReasonLabel.LifeBuy))
		{
			WelrinorSingleton<GiftManager>.Instance.AddLife(ItemManager.CapOfLife, ReasonLabel.LifeBuy);

			// Estimated time keeps the 1 s delay running even when the game's time scale is zero.
			LeanTween.delayedCall(gameObject, 1f, Close).setUseEstimatedTime(true);

			if (host != null)
			{
				host.AnimationState.SetAnimation(0, "full lives", true);
			}
		}
		else
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Life");
		}
	}

	/// <summary>
	/// 40 gems times the config factor, truncated: a factor of 1.25 gives 50, and 1.1 gives 44.
	/// </summary>
	int GetCost()
	{
		return (int)(configAdjustFactor * 40);
	}
}
