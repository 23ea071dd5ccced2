/*
 * Test button: each click asks BuyDialog to buy the current item id with no callbacks, then picks
 * a random id for the next click. The label shows the current id.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using Spine;

public class BuyDialogTest :WelrinorButtonInteractable
{
	public Text mytext;
	public string itemId = "GemLarge";
	
	protected override void OnClick()
	{
		base.OnClick();
		WelrinorSingleton<BuyDialog>.Instance.BuyItem(itemId, null, null);
		itemId = WelrinorRandom.pickRandom<string>("GemSmall", "WelcomePack", "PremiumPack", "LevelUp1", "GemLarge");
	}
	
	void Update()
	{
		mytext.text = itemId;
	}
}
