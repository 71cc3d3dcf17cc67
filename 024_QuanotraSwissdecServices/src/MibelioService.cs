using System.Collections.Generic;
using System.Linq;

namespace Quanotra.Swissdec.Services
{
    /// <summary>
    /// The Mibelio KLE service of an open KLE cabinet.
    /// </summary>
    public class MibelioService
    {
        /// <summary>
        /// The names a user can give after kle.
        /// </summary>
        public static IEnumerable<string> GetSubcommands() => Enumerable.Empty<string>();
    }
}
