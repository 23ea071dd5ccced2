using UnityEngine;

/// <summary>
/// Plays the panel-open sound for the popup it sits on.
/// </summary>
public class PlayPlaneSound : MonoBehaviour
{
    public void PlayPlaneOpen()
    {
        BaseManager.Instance.PlaneOpen();
    }
}
