using UnityEngine;

/// <summary>
/// The black-and-white screen effect; intensity 0 leaves colours as they are. Nothing is drawn in
/// this build, so it keeps the value only.
/// </summary>
public class BWEffect : MonoBehaviour
{
    public float intensity;
}
