/*
 * Names the source and the command, by id and by name, that raised an event.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandContext
    {
        string SourceId { get; }
        string CommandId { get; }
        string CommandName { get; }
    }
}
