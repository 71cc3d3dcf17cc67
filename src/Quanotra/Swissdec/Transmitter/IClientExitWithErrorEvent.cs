namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// The client that receives it ends with an error exit code.
    /// </summary>
    public interface IClientExitWithErrorEvent : ICommandEvent { }
}
