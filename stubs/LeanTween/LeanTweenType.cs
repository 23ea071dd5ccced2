// Stand-in for LeanTween's LeanTweenType: the easing names.
public enum LeanTweenType
{
    notUsed, linear, easeInOutExpo, easeSpring, easeShake
}
