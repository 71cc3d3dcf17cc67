/*
 * Helpers that parse a command event's id as a Guid, check the event's runtime type against the
 * broadcast and deferred marker interfaces, and match it against a command or source id ignoring
 * case.
 */
using Alririo;
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public static class CommandEventExtensions
    {
        public static Guid CommandEntityId(this ICommandEvent self)
        {
            // Throws when the context is null or its id is not a valid Guid.
            return Guid.Parse(self.CommandContext.CommandId);
        }
        public static bool IsBroadcasted(this ICommandEvent self)
        {
            return self is IBroadcastedEvent;
        }
        public static bool IsCommandDeferred(this ICommandEvent self)
        {
            return self is ICommandDeferredEvent;
        }
        public static bool IsRaisedByCommand(this ICommandEvent self, string commandId)
        {
            // A null context or id gives false.
            return commandId.ToLower().Equals(self.CommandContext?.CommandId?.ToLower());
        }
        public static bool IsRaisedBySource(this ICommandEvent self, string sourceId)
        {
            return sourceId.ToLower().Equals(self.CommandContext?.SourceId?.ToLower());
        }
    }
}
