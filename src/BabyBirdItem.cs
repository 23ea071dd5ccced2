/*
 * Data-only component holding a bird's theme, facing direction and fly-away flag.
 */
using UnityEngine;

public class BabyBirdItem : MonoBehaviour 
{
	public RescueBirdTheme me;
	public FaceDirection faceFlyDirection;
	public bool flyAwayBird;
}
