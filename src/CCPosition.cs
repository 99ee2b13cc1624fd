/*
 * Extension methods that change one coordinate of a Transform's world or local position, or a
 * RectTransform's size. Each one copies the Vector3 out, edits one field and writes it back, since
 * position returns a struct copy and editing that copy alone would move nothing.
 */
using UnityEngine;

/// <summary>
/// Sets or moves one coordinate of a transform, and reads or sets the size of a RectTransform.
/// </summary>
public static class CCPosition
{
    public static void Set_X(this Transform trans, float x)
    {
        Vector3 pos = trans.position;
        pos.x = x;
        trans.position = pos;
    }

    public static void Add_Y(this Transform trans, float y)
    {
        Vector3 pos = trans.position;
        pos.y += y;
        trans.position = pos;
    }

    public static void SetLocal_X(this Transform trans, float x)
    {
        Vector3 pos = trans.localPosition;
        pos.x = x;
        trans.localPosition = pos;
    }

    public static void SetLocal_Y(this Transform trans, float y)
    {
        Vector3 pos = trans.localPosition;
        pos.y = y;
        trans.localPosition = pos;
    }

    public static void SetLocal_Z(this Transform trans, float z)
    {
        Vector3 pos = trans.localPosition;
        pos.z = z;
        trans.localPosition = pos;
    }

    public static void AddLocal(this Transform trans, Vector3 offset)
    {
        trans.localPosition = trans.localPosition + offset;
    }

    /// <summary>
    /// Reads the laid-out rect, while SetHeight and SetWidth write sizeDelta; the two match only
    /// when the anchors don't stretch on that axis.
    /// </summary>
    public static float GetHeight(this RectTransform rect)
    {
        return rect.rect.height;
    }

    public static void SetHeight(this RectTransform rect, float height)
    {
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
    }

    public static void SetWidth(this RectTransform rect, float width)
    {
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }
}
