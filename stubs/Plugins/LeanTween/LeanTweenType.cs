// Stand-in for LeanTween's LeanTweenType (the ease types src uses).
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeOutSine,
    easeInOutSine,
    easeOutBounce,
}
