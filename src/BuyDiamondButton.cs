/*
 * Opens the diamond shop popup on click, but only if a PopupCanvas instance exists.
 */
using System;
using Welrinor;

[Obsolete("to deprecate")]
public class BuyDiamondButton : WelrinorButtonInteractable 
{
	protected override void OnClick()
	{
		base.OnClick();
        if (WelrinorSingletonSafe<PopupCanvas>.HasInstance)
            WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP);
	}
}
