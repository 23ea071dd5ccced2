public class TweenNumber : WelrinorText
{
    private int target;

    private void OnEnable()
    {
        // Counts up from 0 to the number in the text at the first enable, kept so a later enable
        // counts to it again rather than to the half-counted text; non-numeric, zero or negative
        // text is left alone.
        if (target > 0 || int.TryParse(Get(), out target) && target > 0)
        {
            LeanTween.value(gameObject, (val) => { Set(((int) (val)).ToString()); }, 0, target, GetTweenTime(target));
        }
    }

    private float GetTweenTime(int value)
    {
        // Duration is value/7000 clamped to 2 to 4 seconds, so 14000 gives 2s, 21000 gives 3s and
        // 50000 gives 4s.
        return UnityEngine.Mathf.Min(4, UnityEngine.Mathf.Max(2, value / 7000f));
    }
}
