/*
 * Derives a default file name from the command prefix.
 */
using System.Linq;

namespace Quanotra.Swissdec.Transmitter
{
    public static partial class CommandOptionsExtensions
    {
        public static string DefaultFileNameFromCommandPrefix(
            this ICommandOptions self)
        {
            // For example, "app send data" becomes "send_data".
            return string.Join("_", self.CommandPrefix.Split(' ').Skip(1));
        }
    }
}
