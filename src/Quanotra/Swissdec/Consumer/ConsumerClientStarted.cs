/*
 * Stateless marker type exposing a single shared instance for reuse.
 */
namespace Quanotra.Swissdec.Consumer
{
    public class ConsumerClientStarted
    {
        public static readonly ConsumerClientStarted Default = new ConsumerClientStarted();
    }
}
