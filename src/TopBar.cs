/*
 * Raises this canvas's sorting and disables its raycasts while gifts show. A counter nests
 * ShowGift calls, and only the Reset that brings it to 0 restores the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{

	Canvas myCanvas;
	GraphicRaycaster rayCaster;
	[SerializeField] string sortingLayerName = "UI";
	[SerializeField] int sortingOrder = 103;

	int counter;

	private void Awake()
	{
		myCanvas = GetComponent<Canvas>();
		rayCaster = GetComponent<GraphicRaycaster>();
		Reset();
		
	}

	public void ShowGift()
	{
		counter++;
		myCanvas.overrideSorting = true;
		myCanvas.sortingLayerName = sortingLayerName;
		myCanvas.sortingOrder = sortingOrder;
		rayCaster.enabled = false;
	}

	public void Reset()
	{
		// The count is floored at 0, so extra Reset calls, including the one in Awake, cannot
		// leave it negative.
		counter = Mathf.Max(0, counter -=1);
		if (counter <= 0)
		{
			myCanvas.overrideSorting = false;
			rayCaster.enabled = true;
		}
	}
}
