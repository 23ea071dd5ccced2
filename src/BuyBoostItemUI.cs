/*
 * One buy-boost button showing a pack size, icon and price. Set works out the price, or shows it
 * as free, and OnClick passes count and that price to BoostDialogUI.
 */
using Google2u;
using Welrinor;
using TMPro;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;

public class BuyBoostItemUI : WelrinorButtonInteractable 
{
	public Image icon;
	public TextMeshProUGUI counterText;
	public TextMeshProUGUI costText;
	public int count;
	private int myPrice;

	/// <summary>
	/// Call before a click: myPrice is only set here.
	/// </summary>
	public void Set(UnityEngine.Sprite icon, int perItemCost, BoostType boostType = BoostType.None)
	{
		this.icon.sprite = icon;
		
		if (counterText != null)
		{
			counterText.text = "x"+count;
			counterText.isRightToLeftText = false;
		}
		if (IsFree(boostType))
		{
			myPrice = 0;
			costText.GetComponent<WelrinorText>().Set(TextStrings.Get(rowIds.ID_FREE));
			costText.characterSpacing = 0.5f;
		}
		else
		{
			myPrice = GetCost(perItemCost, count);	
			costText.text = myPrice.ToString();
			costText.characterSpacing = 0;
		}
	}

	protected override void OnClick()
	{
		base.OnClick();
		WelrinorSingletonSafe<BoostDialogUI>.Instance.BuyBoostPressed(count, myPrice);
	}

	/// <summary>
	/// Takes 5% off at 5 or more items and 10% at 10 or more, then rounds a discounted total down
	/// to a multiple of 5. Example: 5 at 25 is 118.75, which truncates to 118 and rounds to 115; 10
	/// at 35 gives 315.
	/// </summary>
	private int GetCost(int perItemCost, int count)
	{
		float discountAmount = 0;
		if (count >= 5)
		{
			discountAmount += 5;
		}

		if (count >= 10)
		{
			discountAmount += 5;
		}

		var preDiscountPrice = count * perItemCost * (1 - discountAmount / 100);
		var retVal = (int)preDiscountPrice;
		if (discountAmount > 0)
		{
			retVal = retVal - (retVal % 5);
		}

		return retVal;
	}

	/// <summary>
	/// Free only when the boost is unlocked and this button's count equals the free pack size for
	/// its kind.
	/// </summary>
	private bool IsFree(BoostType boost)
	{
		return boost.IsUnlocked(true) && (boost.IsGameplayBoost()
				? count == BoostManager.FREE_INGAME_BOOST_COUNT
				: count == BoostManager.FREE_PRELEVEL_BOOST_COUNT);
	}
}
