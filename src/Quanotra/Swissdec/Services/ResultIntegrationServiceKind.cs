namespace Quanotra.Swissdec.Services
{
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
