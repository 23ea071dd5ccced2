using UnityEngine;

/// <summary>
/// The aiming arrow; the Arrow boost lengthens it a step at a time, up to MAX_LENGTH_STEPS.
/// </summary>
public class ArrowController : MonoBehaviour
{
    public const int MAX_LENGTH_STEPS = 2;
    public const float STEP_SCALE = 0.5f;

    public int lengthSteps;

    public bool CanIncreaseLength()
    {
        return lengthSteps < MAX_LENGTH_STEPS;
    }

    public void IncreaseArrowLength()
    {
        if (!CanIncreaseLength())
        {
            return;
        }
        lengthSteps++;
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, 1f + lengthSteps * STEP_SCALE, scale.z);
    }
}
