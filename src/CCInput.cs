using UnityEngine;

/// <summary>
/// Keyboard input for the debug keys.
/// </summary>
public static class CCInput
{
    public static bool GetKeyDown(KeyCode key)
    {
        return Input.GetKeyDown(key);
    }
}
