using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Press animation of a UI object: it grows to 1.1 times its size, as a CCButton does while held.
/// </summary>
public class GameUITouchDownAnimationCommand : Command
{
    [Inject]
    public GameObject target { get; set; }

    public override void Execute()
    {
        target.transform.localScale = target.transform.localScale * 1.1f;
    }
}
