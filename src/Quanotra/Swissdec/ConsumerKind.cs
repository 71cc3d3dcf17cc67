namespace Quanotra.Swissdec
{
    /// <summary>
    /// The application a transmitter serves: the payroll (Salaires), the KLE user interface (Kle)
    /// or the accident case manager (Lanralin).
    /// </summary>
    public enum ConsumerKind
    {
        Salaires,
        Kle,
        Lanralin,
    }
}
