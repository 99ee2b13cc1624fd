using UnityEngine;

/// <summary>
/// Messages for the player.
/// </summary>
public static class CCLog
{
    /// <summary>
    /// Shows the message for the given seconds.
    /// </summary>
    public static void ShowPopMsg(string msg, float time)
    {
        Debug.Log(string.Format("[message] {0} ({1} s)", msg, time));
    }
}
