/// <summary>
/// A draggable game item; the item it stands for.
/// </summary>
public interface IGameItem
{
    GameItemID ItemID { get; }
}
