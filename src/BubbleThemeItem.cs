/*
 * Swaps a UI Image or SpriteRenderer sprite each frame for a themed one. GetBabyBirdThemeSprite
 * returns null, so the null checks in LateUpdate leave both sprites unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete("Not using BubbleThemeItem.GetBabyBirdThemeSprite returns null")]
public class BubbleThemeItem : MonoBehaviour
{
	private Image img;
	private SpriteRenderer sr;

	private void Awake()
	{
		img = GetComponent<Image>();
		sr = GetComponent<SpriteRenderer>();
	}

	private void LateUpdate()
	{
		if (img != null && img.sprite != null)
		{
			var newSprite = GetSprite(img.sprite);
			if (newSprite != null)
			{
				img.sprite = newSprite;
			}
		}
		if (sr != null && sr.sprite != null)
		{
			var newSprite = GetSprite(sr.sprite);
			if (newSprite != null)
			{
				sr.sprite = newSprite;
			}
		}
	}

	private Sprite GetSprite(Sprite currentSprite)
	{
		return GetBabyBirdThemeSprite(currentSprite);
	}

	public Sprite GetBabyBirdThemeSprite(Sprite currentSprite)
	{
		return null;
	}
}
