using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hit tests of screen positions against colliders, with rays from a camera (the main camera when
/// none is given).
/// </summary>
public static class CCCollider
{
    const float RayLength = 1000f;

    /// <summary>
    /// The hit of the ray through the screen position on this collider; an empty hit (collider
    /// null) when it misses.
    /// </summary>
    public static RaycastHit GetColliderHit(Camera cam, Collider collider, Vector3 screenPos)
    {
        RaycastHit hit;
        if (!collider.Raycast(cam.ScreenPointToRay(screenPos), out hit, RayLength))
            return new RaycastHit();
        return hit;
    }

    public static RaycastHit GetColliderHit(Collider collider, Vector3 screenPos)
    {
        return GetColliderHit(Camera.main, collider, screenPos);
    }

    /// <summary>
    /// Where the ray through the screen position meets the collider; Vector3.zero when it misses.
    /// </summary>
    public static Vector3 GetColliderPos(Camera cam, Collider collider, Vector3 screenPos)
    {
        RaycastHit hit;
        if (!collider.Raycast(cam.ScreenPointToRay(screenPos), out hit, RayLength))
            return Vector3.zero;
        return hit.point;
    }

    public static Vector3 GetColliderPos(Collider collider, Vector3 screenPos)
    {
        return GetColliderPos(Camera.main, collider, screenPos);
    }

    public static bool GetHitEnable(Collider collider, Vector3 screenPos)
    {
        RaycastHit hit;
        return collider.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, RayLength);
    }

    /// <summary>
    /// Whether the touch (the pointer) is on the collider.
    /// </summary>
    public static bool IsTouchCollider(Collider collider)
    {
        return GetHitEnable(collider, Input.mousePosition);
    }

    /// <summary>
    /// The T components of every collider under the screen position.
    /// </summary>
    public static List<T> GetComponents<T>(Camera cam, Vector3 screenPos) where T : Component
    {
        List<T> result = new List<T>();
        foreach (RaycastHit hit in RaycastAll(cam, screenPos))
        {
            T component = hit.collider.GetComponent<T>();
            if (component != null)
                result.Add(component);
        }
        return result;
    }

    /// <summary>
    /// The hits under the screen position on objects that have a T.
    /// </summary>
    public static List<RaycastHit> GetHitList<T>(Vector3 screenPos) where T : Component
    {
        List<RaycastHit> result = new List<RaycastHit>();
        foreach (RaycastHit hit in RaycastAll(Camera.main, screenPos))
        {
            if (hit.transform.GetComponent<T>() != null)
                result.Add(hit);
        }
        return result;
    }

    /// <summary>
    /// The nearest hit under the pointer; an empty hit when there is none.
    /// </summary>
    public static RaycastHit GetTouchHit()
    {
        RaycastHit hit;
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, RayLength);
        return hit;
    }

    static RaycastHit[] RaycastAll(Camera cam, Vector3 screenPos)
    {
        return Physics.RaycastAll(cam.ScreenPointToRay(screenPos), RayLength);
    }
}
