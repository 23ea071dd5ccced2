public class TweenNumber : WelrinorText
{
    private void OnEnable()
    {
        var num = 0;
        // Counts up from 0 to the number already in the text; non-numeric, zero or negative text
        // is left alone.
        if (int.TryParse(Get(), out num) && num > 0)
        {
            LeanTween.value(gameObject, (val) => { Set(((int) (val)).ToString()); }, 0, num, GetTweenTime(num));
        }
    }

    private float GetTweenTime(int value)
    {
        // Duration is value/7000 clamped to 2 to 4 seconds, so 14000 gives 2s, 21000 gives 3s and
        // 50000 gives 4s.
        return UnityEngine.Mathf.Min(4, UnityEngine.Mathf.Max(2, value / 7000f));
    }
}
