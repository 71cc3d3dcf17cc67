namespace Quanotra.Swissdec.Services
{
    /// <summary>
    /// Who releases the completion of an ELM case receiver: the user (elm release) or the cabinet
    /// as soon as the result is there.
    /// </summary>
    public enum CompletionKind
    {
        Manual,
        Auto,
    }
}
