using UnityEngine;

/// <summary>
/// Turns its object steadily while enabled (the glow behind the spin-wheel button).
/// </summary>
public class RotatingBackground : MonoBehaviour
{
    public float degreesPerSecond = 45f;

    void Update()
    {
        transform.localEulerAngles += new Vector3(0f, 0f, -degreesPerSecond * Time.deltaTime);
    }
}
