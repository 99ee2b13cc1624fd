using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Release animation of a UI object: it shrinks back from the 1.1 times of the press.
/// </summary>
public class GameUITouchUpAnimationCommand : Command
{
    [Inject]
    public GameObject target { get; set; }

    public override void Execute()
    {
        target.transform.localScale = target.transform.localScale * (1f / 1.1f);
    }
}
