/// <summary>
/// Direction a drag on a CCScrollDragButton took: along the list it scrolls the list, across it
/// it drags the button out (the button's default drag type).
/// </summary>
public enum ScrollMoveType
{
    None,
    Horizontal,
    Vertical,
}
