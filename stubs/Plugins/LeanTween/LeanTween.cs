// Stand-in for LeanTween: static tweens run by one hidden updater object ("~LeanTween", DontDestroyOnLoad) over game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static LeanTween s_Updater;
    static List<LTDescr> s_Tweens = new List<LTDescr>();

    void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr tween in s_Tweens.ToArray())
        {
            if (tween.done)
                continue;
            if (tween.target == null)
                tween.done = true;
            else
                tween.Update(dt);
        }
        s_Tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject go, float time, Action init, Action<float> apply)
    {
        if (s_Updater == null)
        {
            // A fresh engine (or the first use): tweens of the old one are gone with their objects.
            s_Tweens.Clear();
            GameObject updater = new GameObject("~LeanTween");
            DontDestroyOnLoad(updater);
            s_Updater = updater.AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { target = go, time = time, init = init, apply = apply };
        s_Tweens.Add(tween);
        return tween;
    }

    static Vector3 Lerp(Vector3 from, Vector3 to, float r)
    {
        return from + (to - from) * r;
    }

    static float Lerp(float from, float to, float r)
    {
        return from + (to - from) * r;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        return Add(go, time, () => from = t.position, r => t.position = Lerp(from, to, r));
    }

    /// <summary>
    /// Bezier path: each group of four points is start, end control, start control, end.
    /// </summary>
    public static LTDescr move(GameObject go, Vector3[] path, float time)
    {
        Transform t = go.transform;
        Vector3[] pts = (Vector3[])path.Clone();
        int curves = pts.Length / 4;
        return Add(go, time, null, r =>
        {
            // Each curve takes an equal share of the time whatever its length; LeanTween instead
            // spreads the time by curve length for an even speed.
            int i = Math.Min((int)(r * curves), curves - 1);
            float u = r * curves - i;
            float v = 1f - u;
            Vector3 a = pts[i * 4], endControl = pts[i * 4 + 1], startControl = pts[i * 4 + 2], d = pts[i * 4 + 3];
            t.position = a * (v * v * v) + startControl * (3f * v * v * u) + endControl * (3f * v * u * u) + d * (u * u * u);
        });
    }

    /// <summary>
    /// Catmull-Rom spline: the first and last points only steer; the path runs from the second point to the second last.
    /// </summary>
    public static LTDescr moveSpline(GameObject go, Vector3[] path, float time)
    {
        Transform t = go.transform;
        Vector3[] pts = (Vector3[])path.Clone();
        int sections = pts.Length - 3;
        return Add(go, time, null, r =>
        {
            // Each section takes the same time whatever its length, while LeanTween's spline keeps
            // an even speed by default.
            int i = Math.Min((int)(r * sections), sections - 1);
            float u = r * sections - i;
            Vector3 p0 = pts[i], p1 = pts[i + 1], p2 = pts[i + 2], p3 = pts[i + 3];
            t.position = (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
        });
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        return Add(go, time, () => from = t.localPosition, r => t.localPosition = Lerp(from, to, r));
    }

    public static LTDescr moveX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        float from = 0f;
        return Add(go, time, () => from = t.position.x, r => { Vector3 p = t.position; p.x = Lerp(from, to, r); t.position = p; });
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        float from = 0f;
        return Add(go, time, () => from = t.position.y, r => { Vector3 p = t.position; p.y = Lerp(from, to, r); t.position = p; });
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        float from = 0f;
        return Add(go, time, () => from = t.localPosition.x, r => { Vector3 p = t.localPosition; p.x = Lerp(from, to, r); t.localPosition = p; });
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        float from = 0f;
        return Add(go, time, () => from = t.localPosition.y, r => { Vector3 p = t.localPosition; p.y = Lerp(from, to, r); t.localPosition = p; });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        return Add(go, time, () => from = t.localScale, r => t.localScale = Lerp(from, to, r));
    }

    /// <summary>
    /// Turns the euler angles to the given ones, each axis the short way round.
    /// </summary>
    public static LTDescr rotate(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        Vector3 from = Vector3.zero;
        Vector3 end = to;
        return Add(go, time, () =>
        {
            from = t.eulerAngles;
            end = new Vector3(ClosestAngle(from.x, to.x), ClosestAngle(from.y, to.y), ClosestAngle(from.z, to.z));
        }, r => t.eulerAngles = Lerp(from, end, r));
    }

    public static LTDescr rotateY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        float from = 0f;
        float end = to;
        return Add(go, time, () =>
        {
            from = t.eulerAngles.y;
            end = ClosestAngle(from, to);
        }, r => { Vector3 e = t.eulerAngles; e.y = Lerp(from, end, r); t.eulerAngles = e; });
    }

    static float ClosestAngle(float from, float to)
    {
        float delta = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + delta;
    }

    /// <summary>
    /// Stops every tween on the object where it is; no completion callbacks run.
    /// </summary>
    public static void cancel(GameObject go)
    {
        foreach (LTDescr tween in s_Tweens)
        {
            if (tween.target == go)
                tween.done = true;
        }
    }
}
