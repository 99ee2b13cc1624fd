/// <summary>
/// A scene's clips for a character: the idle clip to play next, and the reaction to a touch on a
/// body part (null when there is none). CCCharacterAnimation plays them.
/// </summary>
public interface ISceneAnimationData
{
    CCAnimationData GetNextAnimData();

    CCAnimationData GetTouchData(CharacterPart part);
}
