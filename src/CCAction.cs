using UnityEngine;

/// <summary>
/// Tweens on game objects through LeanTween: move (world or local, all axes or one), rotate to
/// Euler angles, scale, and stop every tween of an object.
/// </summary>
public static class CCAction
{
    public static void Move(GameObject obj, Vector3 to, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.move(obj, to, time).setEase(ease);
    }

    public static void MoveX(GameObject obj, float x, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.moveX(obj, x, time).setEase(ease);
    }

    public static void MoveY(GameObject obj, float y, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.moveY(obj, y, time).setEase(ease);
    }

    public static void MoveLocal(GameObject obj, Vector3 to, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.moveLocal(obj, to, time).setEase(ease);
    }

    public static void MoveLocalX(GameObject obj, float x, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.moveLocalX(obj, x, time).setEase(ease);
    }

    public static void MoveLocalY(GameObject obj, float y, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.moveLocalY(obj, y, time).setEase(ease);
    }

    /// <summary>
    /// Turns the object to the given Euler angles.
    /// </summary>
    public static void RotateTo(GameObject obj, Vector3 eulerAngles, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.rotate(obj, eulerAngles, time).setEase(ease);
    }

    /// <summary>
    /// Turns the object to the given y angle; x and z stay.
    /// </summary>
    public static void RotateToY(GameObject obj, float y, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.rotateY(obj, y, time).setEase(ease);
    }

    public static void ScaleTo(GameObject obj, Vector3 scale, float time, LeanTweenType ease = LeanTweenType.linear)
    {
        LeanTween.scale(obj, scale, time).setEase(ease);
    }

    /// <summary>
    /// Stops every tween running on the object where it stands.
    /// </summary>
    public static void Stop(GameObject obj)
    {
        LeanTween.cancel(obj);
    }
}
