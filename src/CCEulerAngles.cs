using UnityEngine;

/// <summary>
/// Sets one local Euler angle of a transform.
/// </summary>
public static class CCEulerAngles
{
    public static void Set_Z(Transform trans, float z)
    {
        Vector3 angles = trans.localEulerAngles;
        angles.z = z;
        trans.localEulerAngles = angles;
    }
}
