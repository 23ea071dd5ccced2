/*
 * Opens the life shop popup on click, passing pivot on, if a PopupCanvas instance exists.
 */
using Welrinor;

public class BuyLifeButton : WelrinorButtonInteractable 
{
	public WelrinorPivot pivot;

	protected override void OnClick()
	{
		base.OnClick();
        if (WelrinorSingletonSafe<PopupCanvas>.HasInstance)
            WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP, string.Empty, pivot);
	}
}
