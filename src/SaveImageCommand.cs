using strange.extensions.command.impl;
using UnityEngine;

/// <summary>
/// Runs on SaveImageSignal: takes a screenshot and saves it as a PNG under the given file name in
/// the cache folder, where GameMainController.LoadTexture reads images back.
/// </summary>
public class SaveImageCommand : Command
{
    [Inject]
    public string fileName { get; set; }

    public override void Execute()
    {
        CCLoad.SaveTexture(fileName, CCLoad.GetScreenShot(1f));
        Debug.Log("[photo] " + fileName);
    }
}
