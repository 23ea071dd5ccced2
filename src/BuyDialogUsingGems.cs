/*
 * Gem purchase popup. Show fills the texts, stores the cost and animates in. Purchased tries to
 * take the gems, and Closed reports false and removes the popup.
 */
using Google2u;
using UnityEngine.UI;
using System;
using Welrinor;
using UnityEngine;

[Obsolete("to deprecate")]
public class BuyDialogUsingGems : MonoBehaviour
{
	/// <summary>
	/// Starts as a no-op, so invoking it without a listener is harmless.
	/// </summary>
	public System.Action<bool> Result = (a) => { };
	public Text banner;
	public Text heading;
	public Text description;
	public Text cost;

	private int costValue;
	private GEAnim myAnim;

	void Awake()
	{
		myAnim = GetComponent<GEAnim>();
	}
	public void Show(string banner, string heading, string description, int cost)
	{
		this.banner.text = banner;
		this.heading.text = heading;
		this.description.text = description;
		this.costValue = cost;
		this.cost.text = WelrinorStringLib.getNumberString(cost, true);
		myAnim.MoveIn();
	}

	void OnDestroy()
	{
		// Cancels tweens on this object, including the pending destroy call from Closed.
		LeanTween.cancel(gameObject);
	}

	public void Closed()
	{
		Result(false);
		myAnim.MoveOut();
		// Destroys the object once the move-out time has passed, although it is hidden at once
		// below.
		LeanTween.delayedCall(gameObject, myAnim.m_MoveOut.Time, () => { Destroy(gameObject); });
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reports true only when CoinManager covers the cost. Otherwise it opens the diamond shop and
	/// does not invoke Result.
	/// </summary>
	public void Purchased()
	{
		if (CoinManager.Instance.Subtract(costValue))
		{
			Result(true);
		}
		else
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP);
		}
	}
}
