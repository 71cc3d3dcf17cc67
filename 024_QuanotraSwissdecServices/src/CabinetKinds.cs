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

    /// <summary>
    /// When an ELM result counts as integrated: once its completion is released, or when the
    /// consumer says so (elm notify --ri).
    /// </summary>
    public enum ResultIntegrationServiceKind
    {
        Auto,
        Manual,
    }
}
