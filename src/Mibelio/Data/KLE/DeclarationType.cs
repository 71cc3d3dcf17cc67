namespace Mibelio.Data.KLE
{
    /// <summary>
    /// Members take the values 0 to 2 by order; inserting one shifts later values.
    /// </summary>
    public enum DeclarationType {
        Incident,
        Relapse,
        Supplementary,
    }
}
