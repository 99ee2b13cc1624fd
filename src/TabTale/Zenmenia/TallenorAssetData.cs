namespace TabTale.Zenmenia
{
    /// <summary>
    /// The studio kit's asset table, bound in the context for kit views; the game reads nothing
    /// from it.
    /// </summary>
    public class TallenorAssetData
    {
    }
}
