/*
 * Maps an event message kind to the console color used to show it, or to no color at all.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public static class EventMessageKindExtensions
    {
        public static ConsoleColor? ToConsoleColor(this EventMessageKind messageKind)
        {
            switch (messageKind)
            {
                // None gives null rather than a color.
                case EventMessageKind.None: return default;
                case EventMessageKind.Info: return ConsoleColor.Cyan;
                case EventMessageKind.Warning: return ConsoleColor.Yellow;
                case EventMessageKind.Error: return ConsoleColor.Red;
                // Any other enum value throws, so a new kind must be added here.
                default: throw new NotImplementedException();
            }
        }
    }
}
