/*
 * Shows and hides a popup by toggling its CanvasGroup rather than deactivating the object. While
 * shown, Update forces TouchScroller off every frame. Hide starts PlaneTweener's close, and once
 * that calls OnClose the group is hidden and touch scrolling is turned back on.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(PlaneTweener))]
public class EverActivePopup : MonoBehaviour
{
	protected bool isActive = false;
	bool CanTouchScorllerEnable = true;
	public void Show()
	{
        GetComponent<PlayPlaneSound>().PlayPlaneOpen();
		GetComponent<CanvasGroup>().alpha = 1;
		GetComponent<CanvasGroup>().interactable = true;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		GetComponent<PlaneTweener>().Show();

		isActive = true;
		CanTouchScorllerEnable = false;

	}


	void Update()
	{
		if (isActive)
		{
			TouchScroller.Enabled = CanTouchScorllerEnable;
		}
	}

	public void Hide()
	{
		GetComponent<PlaneTweener>().CloseWithoutDisable(OnClose);

		CanTouchScorllerEnable = true;
		// Clearing isActive stops Update from overriding TouchScroller while the close tween runs.
		isActive = false;
	}

	void OnClose()
	{
		GetComponent<CanvasGroup>().alpha = 0;
		GetComponent<CanvasGroup>().interactable = false;
		GetComponent<CanvasGroup>().blocksRaycasts = false;
		TouchScroller.Enabled = true;
	}

}
