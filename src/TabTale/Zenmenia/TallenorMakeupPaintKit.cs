namespace TabTale.Zenmenia
{
    /// <summary>
    /// The studio kit's make-up painting settings, bound in the context; no game scene paints
    /// make-up.
    /// </summary>
    public class TallenorMakeupPaintKit
    {
    }
}
