/*
 * An event entity that holds the raising command's context, a message and that message's kind.
 */
using Alririo;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandEvent 
        : IEntity
    {
        ICommandContext CommandContext { get; }
        string Message { get; }
        EventMessageKind MessageKind { get; }
    }
}
