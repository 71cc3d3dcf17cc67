namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// None is zero, so a default-initialised value means no message kind.
    /// </summary>
    public enum EventMessageKind
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }
}
