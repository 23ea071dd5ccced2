/*
 * Mirrors this object's active state onto two lists. Enabling it activates toEnable and hides
 * toDisable, and disabling it does the reverse. Null lists and entries are skipped.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour
{

	public GameObject[] toEnable;
	public GameObject[] toDisable;

	void OnEnable()
	{
		Set(true);
	}

	void OnDisable()
	{
		Set(false);
	}

	void Set(bool value)
	{
		if (toEnable != null)
		{
			foreach (var gog in toEnable)
			{
				if (gog != null)
					gog.SetActive(value);
			}
		}

		if (toDisable != null)
		{
			foreach (var gog in toDisable)
			{
				if (gog != null)
				{
					// Objects with a TweenMe are tweened closed rather than hidden at once.
					if (value && gog.GetComponent<TweenMe>() != null)
					{
						gog.GetComponent<TweenMe>().Close(() =>
						{
							// Rechecked because the object may be destroyed before the close tween
							// ends.
							if (gog != null)
								gog.SetActive(false);
						});
					}
					else
					{
						gog.SetActive(!value);
					}
				}
			}
		}
	}
}
